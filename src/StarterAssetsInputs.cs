using UnityEngine;
using UnityEngine.InputSystem;

namespace StarterAssets
{
    /// <summary>
    /// The player's input state, set from the messages that the player's PlayerInput sends.
    /// </summary>
    public class StarterAssetsInputs : MonoBehaviour
    {
        public bool undo;
        public bool restart;
        public bool pause;
        /// <summary>
        /// True while the interact button is held.
        /// </summary>
        public bool interacting;
        /// <summary>
        /// True only in the frame that the interact press begins.
        /// </summary>
        public bool onInteract;

        public void OnUndo(InputValue value)
        {
            undo = value.isPressed;
        }

        public void OnRestart(InputValue value)
        {
            restart = value.isPressed;
        }

        public void OnPause(InputValue value)
        {
            PauseInput(value.isPressed);
        }

        public void OnInteract(InputValue value)
        {
            interacting = value.isPressed;
            onInteract = value.isPressed;
        }

        public void PauseInput(bool newPauseState)
        {
            pause = newPauseState;
        }

        private void LateUpdate()
        {
            onInteract = false;
        }
    }
}
