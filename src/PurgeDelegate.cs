/*
 * Lets any Action act as an IPurge: Purge runs the wrapped action when it is not null, and
 * PrePurge does nothing.
 */
using System;

public class PurgeDelegate : IPurge
{
    private Action mDel;
    
    protected PurgeDelegate(Action del)
    {
        mDel = del;
    }

    public static PurgeDelegate Create(Action del)
    {
        return new PurgeDelegate(del);
    }

    public void Purge()
    {
        if (mDel != null)
        {
            mDel();
        }
    }

    public void PrePurge()
    {
        
    }
}
