/// <summary>
/// A synthesis plate's button was pushed.
/// </summary>
public delegate void PushButtonCallBack(RecipeData data, UnityEngine.Vector3 position, SynthesisPlate plate);
