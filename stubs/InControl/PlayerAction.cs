// Stand-in for InControl's PlayerAction: a named action with its bindings, rebindable by listening.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
    /// <summary>
    /// This stub's action has no value or pressed state of its own, unlike InControl's
    /// PlayerAction, which reads its bindings each update and can be polled with IsPressed,
    /// WasPressed and Value.
    /// </summary>
    public class PlayerAction
    {
        public readonly string Name;
        private readonly List<BindingSource> bindings = new List<BindingSource>();
        private readonly List<BindingSource> defaults = new List<BindingSource>();
        public ReadOnlyCollection<BindingSource> Bindings { get; private set; }

        private static PlayerAction listenAction;
        private static BindingSource listenBinding;

        internal PlayerAction(string name)
        {
            Name = name;
            Bindings = bindings.AsReadOnly();
        }

        public void AddDefaultBinding(Key key) { AddDefault(new KeyBindingSource(key)); }
        public void AddDefaultBinding(InputControlType control) { AddDefault(new DeviceBindingSource(control)); }

        private void AddDefault(BindingSource binding)
        {
            defaults.Add(binding);
            bindings.Add(binding);
        }

        // The next key (Input.GetKeyDown) or pad control pressed replaces binding; Escape cancels.
        public void ListenForBindingReplacing(BindingSource binding)
        {
            listenAction = this;
            listenBinding = binding;
        }

        internal void ResetBindings()
        {
            bindings.Clear();
            bindings.AddRange(defaults);
        }

        internal void SetBindings(List<BindingSource> list)
        {
            bindings.Clear();
            bindings.AddRange(list);
        }

        internal static void CancelListen()
        {
            listenAction = null;
            listenBinding = null;
        }

        internal static void ProcessListen(InputDevice device)
        {
            if (listenAction == null) return;
            BindingSource found = null;
            foreach (Key key in Enum.GetValues(typeof(Key)))
            {
                KeyCode code;
                if (key == Key.None || !Enum.TryParse(key.ToString(), out code) || !Input.GetKeyDown(code)) continue;
                if (key == Key.Escape) { CancelListen(); return; }
                found = new KeyBindingSource(key);
                break;
            }
            if (found == null)
            {
                foreach (InputControlType type in Enum.GetValues(typeof(InputControlType)))
                {
                    InputControl control = device.GetControl(type);
                    // The signed axes are left out: their directions stand for them.
                    if (type == InputControlType.None || type <= InputControlType.RightStickY || !control.WasPressed) continue;
                    found = new DeviceBindingSource(type);
                    break;
                }
            }
            if (found == null) return;
            PlayerAction action = listenAction;
            int i = action.bindings.IndexOf(listenBinding);
            CancelListen();
            if (i >= 0) action.bindings[i] = found;
            else action.bindings.Add(found);
        }
    }
}
