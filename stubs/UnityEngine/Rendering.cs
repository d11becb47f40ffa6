// Stand-in for the Unity engine: cameras, renderers, particles and audio keep their state; nothing
// is drawn or heard.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1280 by 720 here and can be assigned; in Unity width and height
        /// are read-only and follow the display.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
        }
    }

    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        /// <summary>How often the trail was cleared.</summary>
        public int clears;
        public void Clear() => clears++;
    }

    public class LineRenderer : Renderer
    {
        public int positionCount;
        public bool useWorldSpace;
        public Color startColor, endColor;
        public float startWidth, endWidth;
        Vector3[] positions = new Vector3[0];
        public void SetPositions(Vector3[] points) => positions = (Vector3[])points.Clone();
    }

    public class CanvasRenderer : Component
    {
        Color color = Color.white;
        public void SetColor(Color c) => color = c;
        public Color GetColor() => color;
    }

    public enum ParticleSystemSimulationSpace { Local, Custom }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        ParticleSystemSimulationSpace space;
        Transform customSpace;

        public void Play(bool withChildren = true) => isPlaying = true;
        public void Stop(bool withChildren = true) => isPlaying = false;
        /// <summary>
        /// Emitted particles never die in this stub, so particleCount only grows; in Unity it falls
        /// as particles reach their lifetime.
        /// </summary>
        public void Emit(int count) => particleCount += count;
        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public ParticleSystemSimulationSpace simulationSpace { get => system.space; set => system.space = value; }
            public Transform customSimulationSpace { get => system.customSpace; set => system.customSpace = value; }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1, pitch = 1, time;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Does nothing in this stub; Unity's PlayOneShot plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
    }
}
