namespace WebClient.Struct
{
	/// <summary>
	/// Base of every structure the server sends: each API response and the records inside one.
	/// LitJson fills the public fields and properties of the derived classes by name.
	/// </summary>
	public class ApiStructBase
	{
	}
}
