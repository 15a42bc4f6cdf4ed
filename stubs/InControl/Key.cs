// Stand-in for InControl's Key: keyboard keys a binding can hold. Names equal UnityEngine.KeyCode's.
namespace InControl
{
    public enum Key
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        UpArrow, DownArrow, LeftArrow, RightArrow,
        Space, Return, Escape, Backspace, Tab,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Comma, Period, Minus
    }
}
