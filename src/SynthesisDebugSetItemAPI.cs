/// <summary>
/// Binds the debug setItem request and response types to the shared menu API base.
/// </summary>
public class SynthesisDebugSetItemAPI : MenuAPIBase<WebClient.API.debug.setItemResponse, WebClient.API.debug.setItemAPI> {

}
