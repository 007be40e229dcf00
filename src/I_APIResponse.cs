using WebClient.Struct;

/// <summary>
/// A menu API call seen through its typed response.
/// </summary>
public interface I_APIResponse<T> where T : ApiStructBase
{
	T response { get; }
}
