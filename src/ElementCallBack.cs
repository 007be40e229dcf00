/// <summary>
/// A piece element was pushed (push_type 1: tap, 2: detail).
/// </summary>
public delegate void ElementCallBack(PieceElementEvent element, PieceRecipeData recipe_data, int push_type);
