using UnityEngine;

public interface IAidCallback
{
  void CallbackAction(string iJsonParameters);
}

public enum ScaleAxis
{
  Horizontal = 0,
}
public enum ScreenState
{
  Open = 0,
  InTransition = 1,
  Closed = 2,
  Expanded = 3,
  Collapsed = 4,
}
public enum ScreenTransitionType
{
  /// <summary>
  /// Because None is -1, default(ScreenTransitionType) and any unset field read as Open, not None.
  /// </summary>
  None = -1,
  Open = 0,
  Close = 1,
  Collapse = 2,
  Expand = 3,
}
