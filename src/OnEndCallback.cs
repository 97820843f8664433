/// <summary>
/// Parameterless, void callback type, so any no-argument method can be passed.
/// </summary>
public delegate void OnEndCallback();
