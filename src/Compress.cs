/// <summary>
/// The compression helper GameSystem holds. Nothing calls it: the server answers are gunzipped
/// by WebClient.Encryption itself.
/// </summary>
public class Compress
{
}
