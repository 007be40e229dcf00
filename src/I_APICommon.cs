using UnityEngine;
using WebClient.API;
using WebClient.Struct;

/// <summary>
/// What a screen polls on any menu API call, whatever its response type (see MenuAPIBase).
/// </summary>
public interface I_APICommon
{
	/// <summary>True once a response or an error has been recorded.</summary>
	bool is_end { get; }

	bool is_error { get; }

	ErrorClass error_info { get; }

	/// <summary>The response, untyped.</summary>
	ApiStructBase uncasted_response { get; }

	/// <summary>Yieldable wait for is_end.</summary>
	CustomYieldInstruction WaitForEnd();
}
