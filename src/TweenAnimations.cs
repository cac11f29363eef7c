/*
 * Drives the menu object through chained DOTween animations that lead into level select, settings
 * or quit, and back to the main menu. Each forward chain first sets the switch's disable flag.
 * Each step then registers the next step as its rotation tween's onComplete callback, so steps
 * advance only when the previous rotation finishes. Forward chains rotate, stretch by the screen
 * aspect, call the switch to change menu and slide the object past the left camera edge. Back
 * chains kill running tweens, restore position and scale, return to the main menu and clear the
 * flag. Start must run first, since it caches the aspect, camera bounds and initial transform.
 */
using UnityEngine;
using DG.Tweening;

public class TweenAnimations : MonoBehaviour
{
    private float screenWidth;
    private float screenHeight;
    private float screenAspect;

    [SerializeField] private float speed;
    [SerializeField] private CubeScript menuSwitch;

    private float cameraBoundsRight;
    private float cameraBoundsLeft;

    private Vector3 initialRotation;
    private Vector3 initialScale;
    private Vector3 initialPosition;

    // Start is called before the first frame update
    void Start()
    {
        screenHeight = Screen.height;
        screenWidth = Screen.width;
        // Width over height; for example, 1920x1080 gives about 1.78, used as the scale factor in
        // the forward chains.
        screenAspect = screenWidth / screenHeight;

        // World x of the viewport's left edge at mid-height; forward chains move the object 100
        // units beyond it.
        cameraBoundsLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.5f, 0)).x;
        cameraBoundsRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 0.5f, 0)).x;

        initialPosition = transform.position;
        initialRotation = new Vector3(-15f, -45f, 15f);
        initialScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void doMenuAnimation1()
    {
        menuSwitch.disable = true;
        transform.DORotate(new Vector3(0f, 0f, 0f), speed).SetEase(Ease.OutQuad).onComplete = doMenuAnimation2;
    }

    public void doMenuAnimation2()
    {
        // Scale and rotation run in parallel, but only the rotation's completion advances the
        // chain; z gets an extra fixed multiplier on top of the aspect.
        transform.DOScale(new Vector3(screenAspect, screenAspect, screenAspect * 1.4925374f), speed).SetEase(Ease.OutQuad);
        transform.DORotate(new Vector3(0f, -24f, 0f), speed).SetEase(Ease.OutQuad).onComplete=doMenuAnimation3;

    }

    public void doMenuAnimation3()
    {
        menuSwitch.changeMenuLevelSelect();

        // The slide takes twice the step duration and keeps the y and z the object has when this
        // step runs.
        transform.DOMove(new Vector3(cameraBoundsLeft - 100, transform.position.y, transform.position.z), speed * 2).SetEase(Ease.OutQuad);

    }

    public void doMenuBackAnimation()
    {
        // Kills every DOTween tween, not only this object's, without completing them, so an
        // unfinished forward chain stops before its remaining callbacks fire.
        DOTween.KillAll(false);
        transform.DOMove(initialPosition, speed).SetEase(Ease.OutQuad);
        transform.DORotate(new Vector3(0f, -24f, 0f), speed).SetEase(Ease.OutQuad).onComplete = doMenuBackAnimation2;

    }
    public void doMenuBackAnimation2()
    {
        transform.DOScale(initialScale, speed).SetEase(Ease.OutQuad);

        // The menu switches back before the final rotation, while the scale tween is still
        // running.
        menuSwitch.changeMenuMain();

        transform.DORotate(new Vector3(0f, 0f, 0f), speed).SetEase(Ease.OutQuad).onComplete = doMenuBackAnimation3;

    }
    public void doMenuBackAnimation3()
    {
        // The switch is re-enabled only after the last rotation ends.
        menuSwitch.disable = false;

    }



    public void doSettingsMenuAnimation()
    {
        menuSwitch.disable = true;
        transform.DORotate(new Vector3(0f, 270f, 90f), speed).SetEase(Ease.OutQuad).onComplete = doSettingsMenuAnimation2;
    }

    public void doSettingsMenuAnimation2()
    {
        transform.DOScale(new Vector3(screenAspect, screenAspect, screenAspect * 1.4925374f), speed).SetEase(Ease.OutQuad);
        transform.DORotate(new Vector3(0f, 280f, 90f), speed).SetEase(Ease.OutQuad).onComplete=doSettingsMenuAnimation3;

    }

    public void doSettingsMenuAnimation3()
    {
        menuSwitch.changeMenuSettings();

        transform.DOMove(new Vector3(cameraBoundsLeft - 100, transform.position.y, transform.position.z), speed * 2).SetEase(Ease.OutQuad);

    }

    public void doSettingsMenuBackAnimation()
    {
        // Same kill as the main back chain, so a settings chain still in progress is cut off here.
        DOTween.KillAll(false);
        transform.DOMove(initialPosition, speed).SetEase(Ease.OutQuad);
        transform.DORotate(new Vector3(0f, 280f, 90f), speed).SetEase(Ease.OutQuad).onComplete = doSettingsMenuBackAnimation2;

    }
    public void doSettingsMenuBackAnimation2()
    {
        transform.DOScale(initialScale, speed).SetEase(Ease.OutQuad);

        menuSwitch.changeMenuMain();

        transform.DORotate(new Vector3(0f, 300f, 90f), speed).SetEase(Ease.OutQuad).onComplete = doSettingsMenuBackAnimation3;

    }
    public void doSettingsMenuBackAnimation3()
    {
        menuSwitch.disable = false;

    }


    public void doQuitAnimation()
    {
        menuSwitch.disable = true;
        transform.DORotate(new Vector3(0f, 270f, 0f), speed).SetEase(Ease.OutQuad).onComplete = doQuitAnimation2;
    }

    public void doQuitAnimation2()
    {
        transform.DOScale(new Vector3(screenAspect, screenAspect, screenAspect * 1.4925374f), speed).SetEase(Ease.OutQuad);
        transform.DORotate(new Vector3(-3f, 450f, -180f), speed).SetEase(Ease.OutQuad).onComplete = doQuitAnimation3;

    }

    public void doQuitAnimation3()
    {
        // The quit chain ends by asking the switch to close the game and never clears the disable
        // flag.
        menuSwitch.closeGame();

    }
}
