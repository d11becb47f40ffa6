/*
 * Keeps a particle emitter under the mouse pointer each frame, and simulates its particles in the
 * camera's space so they move with the camera.
 */
using UnityEngine;

public class MouseTrackingEmitter : MonoBehaviour
{
    public ParticleSystem emitter;
    public Camera mainCamera;
    public float emitterDepth = 15f;

    void Start()
    {
        if (!mainCamera)
        {
            mainCamera = Camera.main;
        }

        var settings = emitter.main;
        settings.simulationSpace = ParticleSystemSimulationSpace.Custom;
        settings.customSimulationSpace = mainCamera.transform;
    }

    void Update()
    {
        Vector3 trackedMousePos = Input.mousePosition;
        // Projects the pointer one unit in front of the camera; only x and y are kept, and the
        // depth comes from emitterDepth.
        trackedMousePos.z = 1f;
        Vector3 worldPos = mainCamera.ScreenToWorldPoint(trackedMousePos);
        emitter.transform.position = new Vector3(worldPos.x,worldPos.y, 0 + emitterDepth);
    }
}
