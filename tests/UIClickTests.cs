/*
 * Tests UI_Click by calling its pointer handlers directly and stepping frames by hand. Each test
 * gets a fresh button with a non-unit resting scale, an Image and then UI_Click, plus a
 * zero-length frame that runs Start. The scale and colour checks depend on how long each tween
 * takes and on whether it runs on scaled or unscaled time.
 */
using System;
using System.IO;
using MyTool.UnityComponents;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace MyTool.Tests
{
    public class UIClickTests
    {
        readonly UI_Click button;
        readonly Image image;
        /// <summary>
        /// Not (1, 1, 1), so the tests check that the press and hover growth is relative to the
        /// resting scale. 1.1 times rest is (2.2, 2.2, 1.1).
        /// </summary>
        readonly Vector3 rest = new Vector3(2f, 2f, 1f);
        readonly PointerEventData pointer = new PointerEventData();

        public UIClickTests()
        {
            var go = new GameObject("Button");
            go.transform.localScale = rest;
            image = go.AddComponent<Image>();
            button = go.AddComponent<UI_Click>();
            // Runs Start, and gives any tween a zero delta.
            Engine.Frame(0f);
        }

        Vector3 Scale { get { return button.transform.localScale; } }

        [Fact]
        public void A_press_grows_on_unscaled_time_and_tints_and_a_release_restores_both()
        {
            button.color = true;
            button.downColor = new Color(1f, 0f, 0f);
            Time.timeScale = 0f;
            button.OnPointerDown(pointer);
            Engine.Frame(0.2f);
            Time.timeScale = 1f;
            Assert.Equal(rest * 1.1f, Scale);
            // The colour is asserted only after a second 0.2 s frame at normal time scale.
            Engine.Frame(0.2f);
            Assert.Equal(new Color(1f, 0f, 0f), image.color);

            button.OnPointerUp(pointer);
            Engine.Frame(0.2f);
            Assert.Equal(rest, Scale);
            Assert.Equal(Color.white, image.color);
        }

        [Fact]
        public void Enter_grows_with_effectEnter_and_exit_shrinks_only_with_effectExit()
        {
            button.effectEnter = true;
            button.OnPointerEnter(pointer);
            Engine.Frame(0.2f);
            Assert.Equal(rest * 1.1f, Scale);
            // Without effectExit, leaving the button is expected to keep the grown scale.
            button.OnPointerExit(pointer);
            Engine.Frame(0.2f);
            Assert.Equal(rest * 1.1f, Scale);

            button.effectExit = true;
            button.OnPointerExit(pointer);
            Engine.Frame(0.2f);
            Assert.Equal(rest, Scale);
        }

        [Fact]
        public void A_click_calls_its_listener_and_plays_the_clip_but_not_after_a_drag_nor_while_not_interactable()
        {
            int clicks = 0;
            button.SetOnClick(() => clicks++);
            button.music = true;
            button.customAudioSource = button.gameObject.AddComponent<AudioSource>();
            button.customAudioClip = new AudioClip { name = "Beep" };
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                button.OnPointerClick(pointer);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal(1, clicks);
            Assert.Contains("Beep", log.ToString());

            // A click whose pointer is dragging is not counted.
            button.OnPointerClick(new PointerEventData { dragging = true });
            button.SetInteractable(false);
            button.OnPointerClick(pointer);
            // While the button is not interactable, a press neither counts nor grows, and the
            // scale stays at rest after a frame.
            button.OnPointerDown(pointer);
            Engine.Frame(0.2f);
            Assert.Equal(1, clicks);
            Assert.Equal(rest, Scale);
        }

        [Fact]
        public void The_event_system_reaches_the_drag_listener()
        {
            int drags = 0;
            button.SetOnDrag(() => drags++);
            // Calls through the interface, as the event system does, which also checks that
            // UI_Click implements IDragHandler.
            Assert.IsAssignableFrom<IDragHandler>(button).OnDrag(pointer);
            Assert.Equal(1, drags);
        }

        [Fact]
        public void ClearAllEvents_drops_every_listener_and_new_ones_can_be_set()
        {
            int before = 0, after = 0;
            button.SetOnClick(() => before++);
            button.SetOnDown(() => before++);
            // Both earlier listeners are dropped. The Up listener added afterwards still fires,
            // which gives before 0 and after 1.
            button.ClearAllEvents();
            button.OnPointerClick(pointer);
            button.OnPointerDown(pointer);
            button.OnPointerEnter(pointer);
            button.SetOnUp(() => after++);
            button.OnPointerUp(pointer);
            Assert.Equal((0, 1), (before, after));
        }
    }
}
