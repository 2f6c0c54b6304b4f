/// <summary>
/// A button that also tells one listener which button was clicked (onClickObj), before its onClick
/// list runs; tab pages use it to switch before the window's own handlers read the current page.
/// </summary>
public class ProUIButton : UIButton
{
    public delegate void OnClickObjDelegate(ProUIButton button);

    public OnClickObjDelegate onClickObj;

    protected override void OnClick()
    {
        if (!isEnabled)
        {
            return;
        }
        if (onClickObj != null)
        {
            onClickObj(this);
        }
        base.OnClick();
    }
}
