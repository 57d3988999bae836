/*
 * Runs callbacks on intervals. Add registers an item and returns it as a handle; Remove and Reset
 * take that handle, and Tick advances every item by the frame time. Reset puts a finished item
 * back in the list, so one handle can be reused after it has fired.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 定时器：每隔interval秒调用一次回调，共repeat次（repeat小于等于0为一直重复）。由Client每帧驱动。
/// </summary>
public class Timer
{
    class Item
    {
        public float interval;
        public int repeat;
        public float elapsed;
        public Action callback;
    }

    static Timer instance;
    public static Timer Instance { get { return instance; } }

    List<Item> items = new List<Item>();

    public Timer()
    {
        instance = this;
    }

    public object Add(float interval, int repeat, Action callback)
    {
        Item item = new Item { interval = interval, repeat = repeat, callback = callback };
        items.Add(item);
        return item;
    }

    public void Remove(object timer)
    {
        items.Remove(timer as Item);
    }

    public void Reset(object timer, float interval, int repeat)
    {
        Item item = timer as Item;
        item.interval = interval;
        item.repeat = repeat;
        item.elapsed = 0;
        if (!items.Contains(item))
            items.Add(item);
    }

    public void Tick(float deltaTime)
    {
        // Loops over a copy, so callbacks may add or remove timers during the tick.
        foreach (Item item in items.ToArray())
        {
            item.elapsed += deltaTime;
            if (item.elapsed < item.interval)
                continue;
            // Subtracting keeps the overshoot. Each item fires at most once per tick, so interval
            // 1 with delta 2.5 leaves elapsed at 1.5 and fires again on the next tick.
            item.elapsed -= item.interval;
            // Only positive counts go down. With repeat 1 the item is removed before its callback
            // runs; 0 or less is never removed here.
            if (item.repeat > 0 && --item.repeat == 0)
                items.Remove(item);
            item.callback();
        }
    }
}
