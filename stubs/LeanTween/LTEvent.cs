// Stand-in for LeanTween's LTEvent: the id and payload handed to an event listener.
public class LTEvent
{
    public int id;
    public object data;

    public LTEvent(int id, object data)
    {
        this.id = id;
        this.data = data;
    }
}
