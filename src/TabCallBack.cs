/// <summary>
/// A challenge tab was tapped: the tab, its category and whether it was already the active one.
/// </summary>
public delegate void TabCallBack(ChallengeTabEvent tab_event, int category, bool is_active);
