/*
 * Tests the MyTools timers and the ray helper by calling Engine.Frame by hand. Time.timeScale is
 * shared static state, so any test that changes it sets it back to 1.
 */
using System.Collections.Generic;
using MyTool.Tools;
using UnityEngine;
using Xunit;

namespace MyTool.Tests
{
    public class MyToolsTests
    {
        [Fact]
        public void Timer_calls_back_once_when_its_scaled_time_has_passed()
        {
            int calls = 0;
            // 1 s of scaled time: 0.5 s passes first. The 5 s frame at time scale 0 adds nothing,
            // and two more 0.5 s frames reach 1 s for the single call.
            MyTools.Timer(1f, () => calls++);
            Engine.Frame(0.5f);
            Assert.Equal(0, calls);
            Time.timeScale = 0f;
            Engine.Frame(5f);
            Time.timeScale = 1f;
            Assert.Equal(0, calls);
            Engine.Frame(0.5f);
            Engine.Frame(0.5f);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void Timer_calls_its_per_second_callback_with_the_seconds_passed_then_the_end()
        {
            var calls = new List<string>();
            var perSecond = new CallbackFloat();
            perSecond.AddListener(s => calls.Add(s.ToString()));
            // 8 frames of 0.5 s make 4 s. A 3 s timer gives 1, 2 and 3 and then over.
            MyTools.Timer(3f, perSecond, () => calls.Add("over"));
            for (int i = 0; i < 8; i++)
            {
                Engine.Frame(0.5f);
            }
            Assert.Equal(new[] { "1", "2", "3", "over" }, calls);
        }

        [Fact]
        public void TimerLoop_calls_back_every_cycle_until_killed()
        {
            int calls = 0;
            var loop = new Callback();
            loop.AddListener(() => calls++);
            // 6 frames of 0.5 s make 3 s, so 3 cycles. After Kill, a 2 s frame adds no call.
            var tween = MyTools.TimerLoop(1f, loop);
            for (int i = 0; i < 6; i++)
            {
                Engine.Frame(0.5f);
            }
            Assert.Equal(3, calls);
            tween.Kill();
            Engine.Frame(2f);
            Assert.Equal(3, calls);
        }

        [Fact]
        public void Raycast_answers_what_Physics_answers()
        {
            // The stand-in has no colliders, so every ray misses.
            Assert.False(new Ray(new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f)).Raycast(out _, 100f, 1));
        }
    }
}
