// Stand-in for the Unity engine (not Unity itself): animator, audio, renderers, UI images and scene
// loading. Art is plain objects holding the fields the scripts set; audio prints a line instead.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object { }
    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>One state of a controller: held while its bool parameter is true or its int one is not 0.</summary>
    public class AnimatorState
    {
        public string name, tag, parameter;
        public float length;
        public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
    }

    /// <summary>The states in order; the first is the default state.</summary>
    public class RuntimeAnimatorController : Object
    {
        public AnimatorState[] states = { new AnimatorState { name = "default" } };
    }

    public struct AnimatorStateInfo
    {
        internal AnimatorState state;
        public float length => state?.length ?? 0;
        public bool IsTag(string tag) => state?.tag == tag;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        RuntimeAnimatorController controller;
        AnimatorState current;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; Refresh(); }
        }

        public void SetBool(string name, bool value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);
        public void SetInteger(string name, int value) => Set(name, value);
        /// <summary>
        /// A trigger is stored as a bool that stays true until it is set again. Unity resets a
        /// trigger once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => Set(name, true);
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = current };

        void Set(string name, object value)
        {
            parameters[name] = value;
            Refresh();
        }

        void Refresh()
        {
            var state = controller?.states.Skip(1).FirstOrDefault(s => parameters.TryGetValue(s.parameter, out var v) && (v is true || v is int i && i != 0))
                ?? controller?.states[0];
            if (state == current) return;
            current = state;
            foreach (var behaviour in state?.behaviours ?? new StateMachineBehaviour[0]) behaviour.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }

        internal override Object Copy()
        {
            var copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play on a source that is already playing does nothing here, while Unity restarts the
        /// clip. Nothing but Stop ever ends playback.
        /// </summary>
        public void Play()
        {
            if (!isPlaying) Debug.Log($"[speaker] {gameObject.name} plays {clip?.name}");
            isPlaying = true;
        }

        public void Stop()
        {
            if (isPlaying) Debug.Log($"[speaker] {gameObject.name} stops {clip?.name}");
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip) => Debug.Log($"[speaker] {gameObject.name} plays once {clip?.name}");
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class TrailRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Engine.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
