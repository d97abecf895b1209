// Stand-in for the Unity engine's objects, components and frame loop: no rendering, no editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        bool itsDestroyed;
        public string name;
        // Like Unity, a destroyed object counts as null in a test.
        public static implicit operator bool(Object theObject)
        {
            return theObject!=null && !theObject.itsDestroyed;
        }
        public static GameObject Instantiate(GameObject theOriginal, Transform theParent)
        {
            GameObject theCopy=theOriginal.Copy();
            theCopy.transform.SetParent(theParent);
            theCopy.Wake(); //the whole copy is made before any Awake
            return theCopy;
        }
        /// <summary>
        /// Takes effect at once here, while Unity waits until the end of the current frame. A
        /// destroyed GameObject is only marked, so its behaviours keep running, unlike Unity, which
        /// destroys its components and children.
        /// </summary>
        public static void Destroy(Object theObject)
        {
            theObject.itsDestroyed=true;
            if (theObject is Component theComponent) //takes the component off its object
                theComponent.gameObject.itsComponents.Remove(theComponent);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here; Unity's enabled also calls OnEnable and OnDisable, which this stub
        /// never calls.
        /// </summary>
        public bool enabled=true;
    }

    public class GameObject : Object
    {
        internal List<Component> itsComponents=new List<Component>();
        bool itsActive=true;
        public Transform transform;
        public GameObject(string theName)
        {
            name=theName;
            transform=new Transform();
            transform.gameObject=this;
            transform.name=theName;
            itsComponents.Add(transform);
        }
        public bool activeInHierarchy { get { return itsActive && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only the first activation has an effect here (Awake), whereas Unity also calls OnEnable
        /// or OnDisable on every change.
        /// </summary>
        public void SetActive(bool theValue)
        {
            itsActive=theValue;
            Wake();
        }
        public T AddComponent<T>() where T : Component, new()
        {
            T theComponent=new T();
            Attach(theComponent);
            return theComponent;
        }
        public T GetComponent<T>() where T : Component
        {
            foreach (Component theComponent in itsComponents)
                if (theComponent is T theFound) return theFound;
            return null;
        }
        void Attach(Component theComponent)
        {
            theComponent.gameObject=this;
            theComponent.name=name;
            itsComponents.Add(theComponent);
            if (theComponent is MonoBehaviour theBehaviour && activeInHierarchy)
                theBehaviour.Wake();
        }
        // Awake for every behaviour not yet woken below an active object, in hierarchy order.
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (Component theComponent in itsComponents.ToArray())
                if (theComponent is MonoBehaviour theBehaviour) theBehaviour.Wake();
            foreach (Transform theChild in transform.itsChildren.ToArray())
                theChild.gameObject.Wake();
        }
        // A new object with new components: field initialisers run, then the serialized fields are copied.
        internal GameObject Copy()
        {
            GameObject theCopy=new GameObject(name);
            theCopy.itsActive=itsActive;
            theCopy.transform.localPosition=transform.localPosition;
            theCopy.transform.localEulerAngles=transform.localEulerAngles;
            foreach (Component theComponent in itsComponents)
            {
                if (theComponent is Transform) continue;
                Component theNew=(Component)Activator.CreateInstance(theComponent.GetType());
                for (Type theType=theComponent.GetType() ; theType!=typeof(Component) ; theType=theType.BaseType)
                    foreach (FieldInfo theField in theType.GetFields(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly))
                        if (theField.IsPublic || theField.IsDefined(typeof(SerializeField)))
                            theField.SetValue(theNew,theField.GetValue(theComponent));
                theCopy.itsComponents.Add(theNew);
                theNew.gameObject=theCopy;
                theNew.name=theCopy.name;
            }
            foreach (Transform theChild in transform.itsChildren)
                theChild.gameObject.Copy().transform.SetParent(theCopy.transform);
            return theCopy;
        }
    }

    // Rotation and scale are not modelled: position is the parents' local positions added.
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> itsChildren=new List<Transform>();
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 position { get { return parent==null ? localPosition : parent.position+localPosition; } }
        public void SetParent(Transform theParent)
        {
            parent?.itsChildren.Remove(this);
            parent=theParent;
            parent?.itsChildren.Add(this);
        }
        public IEnumerator GetEnumerator()
        {
            return itsChildren.GetEnumerator();
        }
        /// <summary>
        /// Matches direct children by name only; Unity's Find also takes a path with slashes.
        /// </summary>
        public Transform Find(string theName)
        {
            foreach (Transform theChild in itsChildren)
                if (theChild.name==theName) return theChild;
            return null;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public MonoBehaviour itsOwner;
            public IEnumerator itsSteps;
            public float itsResumeTime;
            public int itsFrame;
        }
        static List<MonoBehaviour> itsAwake=new List<MonoBehaviour>();
        static List<Routine> itsRoutines=new List<Routine>();
        static int itsFrameCount;
        bool itsWoken, itsStarted;

        public static void print(object theMessage)
        {
            Console.WriteLine(theMessage);
        }
        internal void Wake()
        {
            if (itsWoken) return;
            itsWoken=true;
            itsAwake.Add(this);
            Call("Awake");
        }
        void Call(string theMethod)
        {
            // The return value is dropped, so a Start written as an IEnumerator runs none of its
            // body here, unlike Unity, which runs it as a coroutine.
            GetType().GetMethod(theMethod,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)?.Invoke(this,null);
        }
        bool Running()
        {
            return this && enabled && gameObject.activeInHierarchy;
        }
        public Coroutine StartCoroutine(IEnumerator theSteps)
        {
            Routine theRoutine=new Routine { itsOwner=this, itsSteps=theSteps };
            if (Step(theRoutine)) itsRoutines.Add(theRoutine);
            return new Coroutine();
        }
        static bool Step(Routine theRoutine)
        {
            if (!theRoutine.itsSteps.MoveNext()) return false;
            WaitForSeconds theWait=theRoutine.itsSteps.Current as WaitForSeconds;
            theRoutine.itsResumeTime=Time.time+(theWait==null ? 0 : theWait.itsSeconds);
            theRoutine.itsFrame=itsFrameCount; //resumes a later frame at the soonest
            return true;
        }
        // Stand-in only: the player runs one frame, Start before the first Update, then the coroutines.
        public static void RunFrame(float theDeltaTime)
        {
            Time.deltaTime=theDeltaTime;
            Time.time+=theDeltaTime;
            itsFrameCount++;
            foreach (MonoBehaviour theBehaviour in itsAwake.ToArray())
            {
                if (!theBehaviour.Running()) continue;
                if (!theBehaviour.itsStarted)
                {
                    theBehaviour.itsStarted=true;
                    theBehaviour.Call("Start");
                }
                theBehaviour.Call("Update");
            }
            foreach (Routine theRoutine in itsRoutines.ToArray())
                if (!theRoutine.itsOwner.Running() || (theRoutine.itsFrame<itsFrameCount && theRoutine.itsResumeTime<=Time.time && !Step(theRoutine)))
                    itsRoutines.Remove(theRoutine);
            Input.EndFrame();
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal float itsSeconds;
        public WaitForSeconds(float theSeconds)
        {
            itsSeconds=theSeconds;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Application
    {
        public static bool isEditor=false;
        // Stand-in only: tells the player that Quit was called.
        public static bool hasQuit;
        public static void Quit()
        {
            hasQuit=true;
        }
    }
}
