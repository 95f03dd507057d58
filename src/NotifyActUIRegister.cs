/// <summary>
/// Ties the notify event to the activity notice dialog. Regist and Remove attach and detach the
/// handler, which opens the NoticeAct dialog only while NotifyActSystem is enabled.
/// </summary>
public class NotifyActUIRegister : ISubUIRegist
{
    #region ISubUIRegist 成员

    public void Regist()
    {
        EventDispatchers.Regist(EventKeys.EventKey_Notify, Handle);
    }

    public void Remove()
    {
        EventDispatchers.Remove(EventKeys.EventKey_Notify, Handle);
    }

    private void Handle(Events.IEvent e)
    {
        if (!NotifyActSystem.Instance.enable)
        {
            return;
        }
        UIDlgMount.ShowDlg(UIDlgId.NoticeAct, null);
    }

    #endregion
}
