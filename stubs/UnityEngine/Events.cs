// Stand-in for UnityEngine.Events (UnityEvent with the listeners a scene sets, counted by
// GetPersistentEventCount, and runtime ones) and UnityEngine.EventSystems (the pointer handlers,
// with EventSystem.PointerEnter for the host to move the pointer).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal List<UnityAction> m_Persistent = new List<UnityAction>();
        internal List<UnityAction> m_Runtime = new List<UnityAction>();

        /// <summary>Host: a listener as the Inspector sets it in a scene.</summary>
        public void AddPersistentListener(UnityAction call) { m_Persistent.Add(call); }

        public int GetPersistentEventCount() { return m_Persistent.Count; }

        internal UnityEventBase Clone()
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.m_Persistent = new List<UnityAction>(m_Persistent);
            copy.m_Runtime = new List<UnityAction>();
            return copy;
        }
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Runtime.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction a in m_Persistent.ToArray())
            {
                a();
            }
            foreach (UnityAction a in m_Runtime.ToArray())
            {
                a();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public static class EventSystem
    {
        static GameObject s_Over;

        /// <summary>Host: the pointer leaves what it was over and enters target.</summary>
        public static void PointerEnter(GameObject target)
        {
            if (s_Over != null && s_Over.activeInHierarchy)
            {
                foreach (IPointerExitHandler h in s_Over.GetComponents<IPointerExitHandler>())
                {
                    h.OnPointerExit(new PointerEventData());
                }
            }
            s_Over = target;
            foreach (IPointerEnterHandler h in target.GetComponents<IPointerEnterHandler>())
            {
                h.OnPointerEnter(new PointerEventData());
            }
        }
    }
}
