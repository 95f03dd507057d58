/*
 * Event carrying a train move direction, a message id and an immediate flag.
 */
using UnityEngine;

public class EventTrainMove :Events.AbstractEvent{
    public InputMove derection;
    public int messageId;
    public bool immediate;
    public EventTrainMove(InputMove input,int msgId,bool immediate)
    {
        derection = input;
        messageId = msgId;
        this.immediate = immediate;
    }
}
