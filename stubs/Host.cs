// A stand-in for the Unity engine: the host's part, not Unity's. Runs frames, sets their input and
// resets everything for tests.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public IEnumerator body;
            public int frame;
            public float resumeAt;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frameCount;

        public static void SetInput(float mouseX = 0, float mouseY = 0, bool click = false, KeyCode? key = null)
        {
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;
            Input.click = click;
            Input.key = key;
        }

        // One frame of dt seconds: Start, Update, coroutines, removals, then the input is cleared.
        public static void Frame(float dt)
        {
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            // Only each object's own active flag is checked, so scripts under an inactive parent
            // still get Start and Update here, unlike Unity, which runs them only when the whole
            // parent chain is active.
            foreach (GameObject go in objects)
                if (go.activeSelf)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb) scripts.Add(mb);
            foreach (MonoBehaviour mb in scripts)
                if (mb.enabled && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (MonoBehaviour mb in scripts)
                if (mb.enabled && mb.gameObject.activeSelf) Call(mb, "Update");
            foreach (Routine r in routines.ToArray())
                if (r.frame < frameCount && Time.time >= r.resumeAt) Step(r);
            foreach (var d in destroys.ToArray())
                if (Time.time >= d.due)
                {
                    objects.Remove(d.obj);
                    destroys.Remove(d);
                }
            SetInput();
        }

        static void Call(MonoBehaviour mb, string method)
        {
            // A Start written as an IEnumerator is called but its enumerator is dropped, unlike
            // Unity, which runs such a Start as a coroutine.
            mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(mb, null);
        }

        // Runs a coroutine to its next yield; a WaitForSeconds waits that long, any other yield one frame.
        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext()) return;
            r.frame = frameCount;
            r.resumeAt = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            routines.Add(r);
        }

        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            frameCount = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1f;
            SetInput();
            Cursor.lockState = CursorLockMode.None;
            RenderSettings.skybox = null;
            SceneManager.requestedScene = -1;
            PlayerPrefs.values = null;
        }
    }
}
