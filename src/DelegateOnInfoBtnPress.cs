/// <summary>
/// Callback taking nothing, which ShowInfoText stores as the InfoPopup's OnInfoPopDlg before
/// showing it.
/// </summary>
public delegate void DelegateOnInfoBtnPress();
