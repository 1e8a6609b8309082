/// <summary>
/// The four tap judgements, in the same order as the PoolID text prefabs.
/// </summary>
public enum TapPoint { Great, Nice, Bad, Miss }
