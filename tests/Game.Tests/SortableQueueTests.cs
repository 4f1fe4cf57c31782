/*
 * Checks that SortableQueue is last-in first-out through Front and Dequeue, and that Dequeue
 * returns null once the queue is empty.
 */
using Game.Bussiness;
using Xunit;

public class SortableQueueTests
{
    [Fact]
    public void HandsOutTheLastAddedFirstAndNullWhenEmpty()
    {
        var queue = new SortableQueue<string>();
        queue.Enqueue("a");
        queue.Enqueue("b");
        // Front only peeks, so "b" is still the next item Dequeue returns.
        Assert.Equal("b", queue.Front());
        Assert.Equal("b", queue.Dequeue());
        Assert.Equal("a", queue.Dequeue());
        Assert.Null(queue.Dequeue());
        Assert.Equal(0, queue.Count());
    }
}
