using System;
using System.Collections.Generic;

/// <summary>
/// Announces game nodes. Broadcast listeners are all called when the node is executed; one-by-one
/// listeners then run in turn, lowest priority value first, each waiting for the one before it to
/// call IteratorOneByOne.CallNext (so a gift pack dialog on StartFighting closes before the stage
/// starts).
/// </summary>
public class GameNodeMessage
{
    static GameNodeMessage s_instance;

    public static GameNodeMessage Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GameNodeMessage();
            }
            return s_instance;
        }
    }

    readonly Dictionary<GameNode, Action<GameNode>> mBroadCast = new Dictionary<GameNode, Action<GameNode>>();
    readonly Dictionary<GameNode, List<IOneByOne>> mOneByOne = new Dictionary<GameNode, List<IOneByOne>>();

    public void RegistBroadCast(GameNode node, Action<GameNode> cb)
    {
        Action<GameNode> list;
        mBroadCast.TryGetValue(node, out list);
        mBroadCast[node] = list + cb;
    }

    public void RemoveBroadCast(GameNode node, Action<GameNode> cb)
    {
        Action<GameNode> list;
        if (mBroadCast.TryGetValue(node, out list))
        {
            mBroadCast[node] = list - cb;
        }
    }

    /// <summary>
    /// A listener is held once per node, however often it registers.
    /// </summary>
    public void RegistOneByOne(GameNode node, IOneByOne listener)
    {
        List<IOneByOne> list;
        if (!mOneByOne.TryGetValue(node, out list))
        {
            list = new List<IOneByOne>();
            mOneByOne[node] = list;
        }
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public void RemoveOneByOne(GameNode node, IOneByOne listener)
    {
        List<IOneByOne> list;
        if (mOneByOne.TryGetValue(node, out list))
        {
            list.Remove(listener);
        }
    }

    public void Execute(GameNode node)
    {
        Debugger.Log("GameNode : " + node);
        Action<GameNode> cb;
        if (mBroadCast.TryGetValue(node, out cb) && cb != null)
        {
            cb(node);
        }

        List<IOneByOne> list;
        if (mOneByOne.TryGetValue(node, out list) && list.Count > 0)
        {
            // A copy, so listeners may register or leave while the chain runs. The sort is stable:
            // equal priorities keep their registration order.
            List<IOneByOne> order = new List<IOneByOne>(list);
            for (int i = 1; i < order.Count; i++)
            {
                IOneByOne item = order[i];
                int j = i - 1;
                while (j >= 0 && order[j].priority > item.priority)
                {
                    order[j + 1] = order[j];
                    j--;
                }
                order[j + 1] = item;
            }
            new IteratorOneByOne(order).CallNext();
        }
    }
}
