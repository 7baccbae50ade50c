/*
 * Tests UI_Effect's show and hide toggles on a panel that starts hidden at a resting scale of one
 * and a resting position of (0, -50, 0). Each effect is set to open to scale (2, 2, 1) and local
 * position (0, 100, 0). Each toggle is followed by one 0.2 s frame, which is expected to finish
 * the tween.
 */
using MyTool.UnityComponents;
using UnityEngine;
using Xunit;

namespace MyTool.Tests
{
    public class UIEffectTests
    {
        static readonly Vector3 restScale = new Vector3(1f, 1f, 1f);
        static readonly Vector3 restPosition = new Vector3(0f, -50f, 0f);

        static UI_Effect MakePanel(params UI_Effect[] others)
        {
            var panel = new GameObject("Panel");
            panel.transform.localPosition = restPosition;
            panel.SetActive(false);
            var effect = new GameObject("Effect").AddComponent<UI_Effect>();
            effect.targetObj = panel;
            effect.UES.targetScale = new Vector3(2f, 2f, 1f);
            effect.UEP.targetPosition = new Vector3(0f, 100f, 0f);
            // With no arguments, params gives an empty array, not null.
            effect.off_Other_Effect = others;
            Engine.Frame(0f);
            return effect;
        }

        [Fact]
        public void DoScale_opens_to_the_target_scale_then_closes_back_and_hides()
        {
            UI_Effect effect = MakePanel();
            effect.DoScale();
            Assert.True(effect.targetObj.activeSelf);
            Engine.Frame(0.2f);
            Assert.Equal(new Vector3(2f, 2f, 1f), effect.targetObj.transform.localScale);

            // Closing keeps the panel shown until its tween ends, and only then hides it.
            effect.DoScale();
            Assert.True(effect.targetObj.activeSelf);
            Engine.Frame(0.2f);
            Assert.Equal(restScale, effect.targetObj.transform.localScale);
            Assert.False(effect.targetObj.activeSelf);
        }

        [Fact]
        public void DoPosition_opens_to_the_target_position_then_closes_back_under_a_moved_parent()
        {
            UI_Effect effect = MakePanel();
            // The parent is moved to (400, 300, 0), and the panel's localPosition still reaches
            // (0, 100, 0). This checks that the effect moves the panel in its parent's space.
            effect.targetObj.transform.parent = new GameObject("Canvas").transform;
            effect.targetObj.transform.parent.localPosition = new Vector3(400f, 300f, 0f);
            effect.DoPosition();
            Engine.Frame(0.2f);
            Assert.True(effect.targetObj.activeSelf);
            Assert.Equal(new Vector3(0f, 100f, 0f), effect.targetObj.transform.localPosition);

            effect.DoPosition();
            Engine.Frame(0.2f);
            Assert.Equal(restPosition, effect.targetObj.transform.localPosition);
            Assert.False(effect.targetObj.activeSelf);
        }

        [Fact]
        public void A_toggle_snaps_back_and_hides_the_other_panels()
        {
            UI_Effect other = MakePanel();
            UI_Effect effect = MakePanel(other);
            other.DoScale();
            // The panel is moved off its resting position while open.
            other.targetObj.transform.localPosition = new Vector3(5f, 5f, 0f);
            Engine.Frame(0.2f);
            Assert.True(other.targetObj.activeSelf);

            // With no frame passing, opening this panel is expected to hide Other at once, clear
            // its active flag, and snap it back to its resting scale and position, not to the
            // moved (5, 5, 0).
            effect.DoScale();
            Assert.False(other.targetObj.activeSelf);
            Assert.False(other.active);
            Assert.Equal((restScale, restPosition), (other.targetObj.transform.localScale, other.targetObj.transform.localPosition));
        }
    }
}
