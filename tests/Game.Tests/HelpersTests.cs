using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HelpersTests : GameTest
    {
        [Fact]
        public void CallUnityActionsFiresItsEventsEachTimeItIsEnabled()
        {
            int calls = 0;
            var ev = new UnityEvent();
            ev.AddListener(() => calls++);
            var c = Make<CallUnityActions>(a => a.eventList = new[] { ev, null });
            Assert.Equal(1, calls);
            c.gameObject.SetActive(false);
            c.gameObject.SetActive(true);
            Assert.Equal(2, calls);
        }

        [Fact]
        public void DoNotDestroyKeepsItsObjectThroughASceneLoad()
        {
            var kept = Make<DoNotDestroy>();
            var plain = new GameObject("plain");
            SceneManager.LoadScene(4);
            Assert.True(kept != null);
            Assert.True(plain == null);
        }

        [Fact]
        public void TweenScaleReachesItsEndScaleOverGameTimeThenCallsBack()
        {
            var t = Make<TweenScale>(s => Set(s, "animCurve", Linear()));
            bool done = false;
            t.StartTween(Vector3.zero, new Vector3(2, 2, 2), 0.5f, () => done = true);
            Host.Run(0.25f);
            Assert.InRange(t.transform.localScale.x, 0.9f, 1.1f);
            Host.Run(0.3f);
            Assert.Equal(new Vector3(2, 2, 2), t.transform.localScale);
            Assert.True(done);
            Assert.False(t.IsTweening);
        }

        [Fact]
        public void TweenScaleDelayWaitsBeforeStarting()
        {
            var t = Make<TweenScale>(s => { Set(s, "animCurve", Linear()); Set(s, "from", Vector3.one); Set(s, "to", Vector3.zero); });
            t.DelayTween(1f);
            Host.Run(0.9f);
            Assert.False(t.IsTweening);
            Host.Run(0.2f);
            Assert.True(t.IsTweening);
        }

        [Fact]
        public void TweenPositionWalksItsPointsAndTheBKeyReplaysThemReversed()
        {
            var points = new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0) };
            var t = Make<TweenPosition>(s => Set(s, "animCurve", Linear()));
            bool done = false;
            t.Tween(points, 1f, () => done = true);
            Host.Run(1.1f);
            Assert.True(done);
            Assert.Equal(new Vector3(10, 0, 0), t.transform.localPosition);
            Host.PressKey(KeyCode.B);
            Host.Run(1.1f);
            Assert.Equal(Vector3.zero, t.transform.localPosition);
        }

        [Fact]
        public void UnderscoreTweenPositionHidesItsObjectAtTheEndWhenAsked()
        {
            var t = Make<_TweenPosition>(s =>
            {
                Set(s, "animCurveX", Linear()); Set(s, "animCurveY", Linear()); Set(s, "animCurveZ", Linear());
                Set(s, "deactiveOnEnd", true);
            });
            t.Tween(new List<Vector3> { Vector3.zero, new Vector3(0, 4, 0) }, 0.5f);
            Host.Run(0.6f);
            Assert.Equal(new Vector3(0, 4, 0), t.transform.localPosition);
            Assert.False(t.gameObject.activeSelf);
        }

        [Fact]
        public void MoveChaseLandsOnItsTargetEvenWithGameTimeStopped()
        {
            var target = new GameObject("target").transform;
            target.position = new Vector3(6, 3, 0);
            var m = Make<MoveChase>();
            bool done = false;
            Time.timeScale = 0f;
            m.Chase(target, 0.5f, () => done = true);
            Host.Run(0.6f);
            Assert.True(done);
            Assert.Equal(new Vector3(6, 3, 0), m.transform.position);
        }

        [Fact]
        public void ScreenShapeHelpersPickTheirObjectsForAnUprightPhone()
        {
            var min = new GameObject("min");
            var max = new GameObject("max");
            Make<ResolutionItem>(r => { r.minObj = min; r.maxObj = max; });
            Assert.True(min.activeSelf);
            Assert.False(max.activeSelf);
            Make<ResolutionPotraitItem>(r => { r.minObj = min; r.maxObj = max; });
            Assert.False(min.activeSelf);
            Assert.True(max.activeSelf);

            var wide = Make<MultiResolution>();
            Host.Step();
            Assert.Equal(1080f / (480f / 800f * 1920f), wide.transform.localScale.x, 3);
        }

        [Fact]
        public void SetCanvasSettingTakesTheMainCameraAgainAfterASceneLoad()
        {
            var s = Make<SetCanvasSetting>();
            Object.DontDestroyOnLoad(s);
            Assert.True(s.GetComponent<Canvas>().worldCamera == null);
            Host.Scenes[4] = () => new GameObject("cam").AddComponent<Camera>();
            SceneManager.LoadScene(4);
            Assert.NotNull(s.GetComponent<Canvas>().worldCamera);
        }

        [Fact]
        public void CanvasWorldUtilityConvertsBothWays()
        {
            var scaler = Make<CanvasScaler>(c => c.referenceResolution = new Vector2(1080, 1920));
            var cam = new GameObject("cam").AddComponent<Camera>();
            Vector2 canvas = CanvasWorldUtility.WorldToCanvasPoint(new Vector3(1, 2, 0), scaler, cam);
            Assert.Equal(108f, canvas.x, 3);
            Vector3 world = CanvasWorldUtility.CanvasToWorldPoint(canvas, scaler, cam);
            Assert.Equal(new Vector3(1, 2, 0), world);
        }

        [Fact]
        public void EnvironmentEffectsShowsOnlyTheNamedEffect()
        {
            var rain = new GameObject("rain");
            var snow = new GameObject("snow");
            var fx = Make<EnvironmentEffects>(e => e.effects = new[]
            {
                new EnvironmentEffects.Effect { name = EnvironmentEffects.EffectName.RAIN, obj = rain },
                new EnvironmentEffects.Effect { name = EnvironmentEffects.EffectName.SNOW, obj = snow },
                null,
            });
            fx.ShowEffect(EnvironmentEffects.EffectName.SNOW);
            Assert.False(rain.activeSelf);
            Assert.True(snow.activeSelf);
            fx.ShowEffect(EnvironmentEffects.EffectName.NONE);
            Assert.False(snow.activeSelf);
        }

        [Fact]
        public void TweenImageAlphaFadesItsImageOutOnEnable()
        {
            var t = Make<TweenImageAlpha>();
            Assert.Equal(0f, t.GetComponent<Image>().color.a);
        }

        [Fact]
        public void JsonTestReadsTheSavedObjectBack()
        {
            PlayerPrefs.SetString("ttt", "{\"val3\":\"x\",\"obj1\":{\"val1\":\"y\"}}");
            Make<JsonTest>();
            Host.Step();
            Assert.Contains(logs, l => l.StartsWith("Read val = [MyObj3: val3=x, obj1=[MyObj1: val1=y]"));
        }

        [Fact]
        public void PrintPositionLogsItsPlaceAsAnError()
        {
            Make<PrintPosition>().transform.position = new Vector3(1, 2, 3);
            Host.Step();
            Assert.Contains("PrintPosition :  Screen[1920x1080]: (1.0, 2.0, 3.0)", logs);
        }
    }
}
