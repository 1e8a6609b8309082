/// <summary>
/// Keys that sign the ranking server requests, read from Resources "Authentication".
/// </summary>
[System.Serializable]
public class Authentication
{
    public string formatSignature;
    public string authenticateKey;
}
