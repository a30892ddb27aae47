// Stand-in for UnityEngine's yield instructions and AsyncOperation (Unity is not available here):
// the values a coroutine may yield; Engine decides when the coroutine goes on.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Waits this many seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>A running coroutine; yielding it waits until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;          // what it waits on
        internal double resumeAt;      // for WaitForSeconds
        internal int resumeFrame;      // earliest frame to go on in
        internal bool done;
        internal Coroutine() { }
    }

    /// <summary>A scene load started by Application.LoadLevelAsync.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        internal int steps;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        /// <summary>While false the load stops at progress 0.9; once true the scene switches.</summary>
        public bool allowSceneActivation { get; set; } = true;
    }
}
