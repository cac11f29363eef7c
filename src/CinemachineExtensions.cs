/*
 * Lets other components or events set the assigned virtual camera's field of view.
 */
using Cinemachine;
using UnityEngine;

public class CinemachineExtensions : MonoBehaviour
{
    [SerializeField] private CinemachineVirtualCamera virtualCamera;
    public void SetFOV(float fov)
    {
        virtualCamera.m_Lens.FieldOfView = fov;
    }
}
