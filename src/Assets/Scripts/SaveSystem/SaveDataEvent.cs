/// <summary>
/// Delegate type for events whose handlers take no arguments and return nothing.
/// </summary>
public delegate void SaveDataEvent();
