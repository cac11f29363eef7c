/*
 * Shows one level's saved result on the level-select screen and starts that level when chosen.
 * Start reads the level's progress, shows the complete or attempted icon, and fills in moves and a
 * minutes:seconds:tenths time for completed levels. Statuses not yet seen animate in, staggered by
 * how many unseen levels come earlier, and the level is then marked seen. LoadLevel hands the
 * level index to LevelController through its static StartingLevel and switches to the game scene.
 */
using DG.Tweening;
using DOTweenConfigs;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LevelSelectButton : MonoBehaviour
{
    private const int GameSceneBuildIndex = 1;
    [SerializeField]
    private int level;
    [SerializeField]
    private GameObject complete;
    [SerializeField]
    private GameObject attempted;
    [SerializeField]
    private TMPro.TextMeshProUGUI time;
    [SerializeField]
    private TMPro.TextMeshProUGUI moves;
    [Space]
    [SerializeField]
    private DOTweenConfigs.Scale3DTweenConfig seeCompletionTween;
    [SerializeField]
    private float levelDelay = 0.15f;
    [SerializeField]
    private Ease ease = Ease.OutBack;
    [SerializeField]
    private Vector3 rotationTarget = Vector3.forward * 120f;
    [SerializeField]
    private int rotationVibrato = 2;
    [SerializeField]
    private float rotationElasticity = 1;
    [Space]
    [SerializeField]
    private UnityEvent onSeeNewCompletion;
    [SerializeField]
    private UnityEvent onSeeNewAttempted;
    private LevelProgress levelProgress;
    private float animationDelay;
    private void Awake()
    {
        // Computed in Awake so every button reads the unseen count before any button's Start marks
        // its own level seen; with levelDelay 0.15 and three unseen levels before, the icon waits
        // 0.45 seconds.
        animationDelay = ProgressSaver.UnseenLevelsBefore(level) * levelDelay;
    }
    private void Start()
    {
        levelProgress = ProgressSaver.GetLevelProgress(level);
        var isComplete =
            levelProgress.LevelStatus == LevelStatus.Completed ||
            levelProgress.LevelStatus == LevelStatus.CompleteAndSeen;

        complete.SetActive(isComplete);
        if (isComplete)
        {
            // Since preformat will not return valid results with NaN or infinity values, it is checked here.
            moves.text = $"{levelProgress.LeastMovesTaken}";
            System.TimeSpan timeSpan = System.TimeSpan.FromSeconds(levelProgress.LeastTimeTaken);
            // Minutes use one digit below ten and two or more otherwise; 75.3 seconds gives
            // "1:15:3" and 605 seconds gives "10:05:0".
            if (timeSpan.TotalMinutes < 10)
                time.text = string.Format("{0:D1}:{1:D2}:{2:D1}", (int)timeSpan.TotalMinutes, timeSpan.Seconds, timeSpan.Milliseconds / 100);
            else
                time.text = string.Format("{0:D2}:{1:D2}:{2:D1}", (int)timeSpan.TotalMinutes, timeSpan.Seconds, timeSpan.Milliseconds / 100);
        }
        // Only the statuses not yet seen, Completed and Attempted, play the reveal animation; the
        // seen variants just show the icon.
        if (levelProgress.LevelStatus == LevelStatus.Completed)
            StartCoroutine(PlayTween(complete, onSeeNewCompletion));

        bool isAttempted =
            levelProgress.LevelStatus == LevelStatus.Attempted ||
            levelProgress.LevelStatus == LevelStatus.AttemptedAndSeen;

        attempted.SetActive(isAttempted);
        if (levelProgress.LevelStatus == LevelStatus.Attempted)
            StartCoroutine(PlayTween(attempted, onSeeNewAttempted));

        // Called after the statuses above were read, so this visit still animates what was new.
        ProgressSaver.LevelSeen(level);

    }

    private IEnumerator PlayTween(GameObject icon, UnityEvent unityEvent)
    {
        // Scale is zeroed first so the icon stays hidden during the stagger delay.
        icon.transform.localScale = Vector3.zero;
        yield return new WaitForSeconds(animationDelay);
        unityEvent?.Invoke();
        icon.transform.DOScale(seeCompletionTween).SetEase(ease);
        // The punch rotation takes the config's Duration, so it runs alongside the scale tween.
        icon.transform.DOPunchRotation(rotationTarget, seeCompletionTween.Duration, rotationVibrato, rotationElasticity);
    }

    public void LoadLevel()
    {
        // To read from levelSelect.
        LevelController.StartingLevel = level;
        // in case it is still playing.
        DOTween.Clear(true);
        // Build index 1 is the game scene, whose LevelController reads StartingLevel in Start.
        SceneManager.LoadScene(GameSceneBuildIndex);
        Cursor.lockState = CursorLockMode.Locked;
    }
}
