using System;

// The orientation listeners the slot games' pages register: each is told the screen's mode when it
// registers (the mode of this client does not change while a page is open).
public partial class UIWhirlScp
{
    Action<WindowsMode> mOrientationListeners;

    public void AddOrientationChangeListener(Action<WindowsMode> listener)
    {
        mOrientationListeners += listener;
        if (listener != null)
        {
            listener(CurMode);
        }
    }

    public void RemoveOrientationChangeListener(Action<WindowsMode> listener)
    {
        mOrientationListeners -= listener;
    }
}
