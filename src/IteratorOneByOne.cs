using System;
using System.Collections.Generic;

/// <summary>
/// Runs a fixed list of listeners one after another: each listener gets the iterator and calls
/// CallNext when it is done, which may be later (after a dialog closes). Once the list is used up,
/// further calls do nothing.
/// </summary>
public class IteratorOneByOne
{
    readonly List<IOneByOne> mList;
    int mNext;

    public IteratorOneByOne(List<IOneByOne> list)
    {
        mList = list;
    }

    public void CallNext()
    {
        if (mList == null || mNext >= mList.Count)
        {
            return;
        }
        IOneByOne current = mList[mNext++];
        try
        {
            current.Execute(this);
        }
        catch (Exception e)
        {
            // A failing listener must not stop the ones after it.
            Debugger.LogError(e.Message);
            CallNext();
        }
    }
}
