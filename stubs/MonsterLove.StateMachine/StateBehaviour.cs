// A small working replacement of the MonsterLove state machine (not the real package): states of
// an enum, entered and left by calling <State>_Enter and <State>_Exit on the behaviour by name.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace MonsterLove.StateMachine
{
    public class StateBehaviour : MonoBehaviour
    {
        Type states;
        Enum current;

        protected void Initialize<T>() where T : struct, IConvertible => states = typeof(T);

        public Enum GetState() => current;

        public Enum GetStateByName(string name) => (Enum)Enum.Parse(states, name);

        public void ChangeState(Enum newState)
        {
            if (current != null) CallState(current + "_Exit");
            current = newState;
            CallState(newState + "_Enter");
        }

        void CallState(string method)
        {
            for (var t = GetType(); t != null && t != typeof(StateBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                if (m.Invoke(this, null) is IEnumerator routine) StartCoroutine(routine);
                return;
            }
        }
    }
}
