/*
 * Tests for K_Timer that drive the engine with Host.Wait and then check counters incremented by
 * the timer's actions. They cover one-shot timers, repeating timers, timers with periodic ticks,
 * early stop and duration changes, and reuse of ended timers by the next create.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimerTests : GameTest
{
    [Fact]
    public void TimeEnd_CallsItsActionOnceWhenItsTimeHasRun_WithProgressOnTheWay()
    {
        int ended = 0;
        var progress = new List<float>();
        K_Timer.CreateTimeEnd(0.5f, () => ended++, progress.Add);
        Host.Wait(0.45f);
        Assert.Equal(0, ended);
        Host.Wait(1);
        Assert.Equal(1, ended);
        // At least 30 progress callbacks arrive, and the values fall as the timer runs.
        Assert.True(progress.Count >= 30 && progress[0] > progress[20]);
    }

    [Fact]
    public void Repeat_CallsEveryIntervalUntilEnd_AndEndGivesNoLastCall()
    {
        int calls = 0;
        // The calls land at 0.5, 1.5 and 2.5 seconds: 1 call by 0.55 seconds and 3 by 2.6 seconds.
        K_Timer timer = K_Timer.CreateRepeat(0.5f, 1, () => calls++);
        Host.Wait(0.55f);
        Assert.Equal(1, calls);
        Host.Wait(2.05f);
        Assert.Equal(3, calls);
        timer.End();
        Host.Wait(3);
        Assert.Equal(3, calls);
    }

    [Fact]
    public void Duration_RunsItsPeriodicAction_ThenEndsWithItsAction()
    {
        int ticks = 0, ended = 0;
        K_Timer.CreateDuration(1, () => ended++, 0.25f, () => ticks++);
        Host.Wait(0.9f);
        Assert.Equal(0, ended);
        // Ticks every 0.25 seconds give about 3 by 0.9 seconds; the range allows for frame timing.
        Assert.InRange(ticks, 3, 4);
        Host.Wait(0.5f);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void NegativeTime_NeverEndsByItself_AndCloseStopsWithoutTheAction()
    {
        int ended = 0;
        K_Timer endless = K_Timer.CreateTimeEnd(-1, () => ended++);
        K_Timer closed = K_Timer.CreateDuration(0.2f, () => ended++, 0.1f, () => { });
        closed.Close();
        Host.Wait(5);
        Assert.Equal(0, ended);
        // A time of -1 keeps the timer's object active, while Close deactivates it.
        Assert.True(endless.gameObject.activeSelf);
        Assert.False(closed.gameObject.activeSelf);
    }

    [Fact]
    public void ResetDurationSetsTheTimeLeft_ResetDurationMoreOnlyExtendsIt()
    {
        K_Timer timer = K_Timer.CreateTimeEnd(2, null);
        timer.ResetDurationMore(1);
        // Asking for 1 second left keeps the 2 seconds already there.
        Assert.Equal(2, timer.time);
        timer.ResetDurationMore(5);
        Assert.Equal(5, timer.time);
        timer.ResetDuration(1);
        Assert.Equal(1, timer.time);
    }

    [Fact]
    public void TheNextCreate_UsesAnEndedTimersObjectAgain()
    {
        K_Timer first = K_Timer.CreateTimeEnd(0.1f, null);
        K_Timer busy = K_Timer.CreateTimeEnd(5, null);
        Host.Wait(0.5f);
        // The 0.1-second timer has ended, so the next create hands back that same object; the
        // 5-second timer is still running and is not reused.
        Assert.Same(first, K_Timer.CreateTimeEnd(1, null));
        Assert.NotSame(busy, K_Timer.CreateTimeEnd(1, null));
    }
}
