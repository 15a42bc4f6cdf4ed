// Stand-in for InControl's PlayerActionSet: a set of actions whose bindings save to and load from a string.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

namespace InControl
{
    public abstract class PlayerActionSet
    {
        private readonly List<PlayerAction> actions = new List<PlayerAction>();
        public ReadOnlyCollection<PlayerAction> Actions { get; private set; }

        protected PlayerActionSet() { Actions = actions.AsReadOnly(); }

        protected PlayerAction CreatePlayerAction(string name)
        {
            PlayerAction action = new PlayerAction(name);
            actions.Add(action);
            return action;
        }

        // One line an action: "Name=K:A,P:Action1".
        public string Save()
        {
            // This stub writes plain readable text, unlike InControl, whose Save gives a base64
            // string of binary data.
            StringBuilder sb = new StringBuilder();
            foreach (PlayerAction action in actions)
            {
                List<string> codes = new List<string>();
                foreach (BindingSource b in action.Bindings) codes.Add(b.Code);
                sb.Append(action.Name).Append('=').Append(string.Join(",", codes)).Append('\n');
            }
            return sb.ToString();
        }

        // Actions named in data get its bindings; the others keep theirs.
        public void Load(string data)
        {
            if (string.IsNullOrEmpty(data)) return;
            foreach (string line in data.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                PlayerAction action = actions.Find(a => a.Name == line.Substring(0, eq));
                if (action == null) continue;
                List<BindingSource> list = new List<BindingSource>();
                foreach (string code in line.Substring(eq + 1).Split(','))
                {
                    BindingSource b = BindingSource.FromCode(code.Trim());
                    if (b != null) list.Add(b);
                }
                action.SetBindings(list);
            }
        }

        public void Reset()
        {
            foreach (PlayerAction action in actions) action.ResetBindings();
        }
    }
}
