/*
 * Rescales an orthographic camera once at start so its visible width matches a set world width on
 * any aspect ratio.
 */
using UnityEngine;

public class CameraScaler : MonoBehaviour
{
    [SerializeField] private Camera m_orthoCamera;
    [SerializeField] private float m_wantedWidth = 5.0f;

    void Start()
    {
        // Set the camera's orthographic size so that it fits to screen
        float currentAspect = (float)Screen.width / (float)Screen.height;
        float cameraHeight = m_orthoCamera.orthographicSize;
        float cameraWidth = currentAspect * cameraHeight;
        float totalWidth = 2 * cameraWidth;
        // Example: a 16:9 screen with size 5 shows about 17.8 units across; a wanted width of 5
        // gives a factor of about 0.28 and a size of about 1.4.
        float scaleFactor = m_wantedWidth / totalWidth;
        m_orthoCamera.orthographicSize = m_orthoCamera.orthographicSize * scaleFactor;
        Canvas.ForceUpdateCanvases();
    }
}
