// Stand-in for the platform's UI thread: one queue that the host (or a test) pumps between inputs.
using Microsoft.Maui.Dispatching;

namespace HeadlessHost;

public sealed class HostDispatcher : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    private readonly Queue<Action> _queue = new();
    private readonly Thread _thread = Thread.CurrentThread;

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    public IDispatcher? GetForCurrentThread() => this;

    public bool Dispatch(Action action)
    {
        lock (_queue) _queue.Enqueue(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        _ = Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();

    public override void Post(SendOrPostCallback d, object? state) => Dispatch(() => d(state));

    public override void Send(SendOrPostCallback d, object? state) => d(state);

    /// <summary>Runs what was queued until nothing more arrives for a short while.</summary>
    public void Pump()
    {
        var quiet = 0;
        while (quiet < 5)
        {
            Action? next = null;
            lock (_queue) if (_queue.Count > 0) next = _queue.Dequeue();
            if (next is null) { quiet++; Thread.Sleep(10); continue; }
            quiet = 0;
            next();
        }
    }
}
