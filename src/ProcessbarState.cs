/// <summary>
/// Two values, Fill and Empty.
/// </summary>
public enum ProcessbarState { Fill, Empty }
