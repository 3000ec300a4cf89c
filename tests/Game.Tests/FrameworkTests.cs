using UnityEngine;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class FrameworkTests : GameTest
    {
        [Fact]
        public void SelfDestroyDestroysItsObjectAfterItsLife()
        {
            var s = Make<SelfDestroy>(d => d.Initialize(1f));
            Host.Run(0.9f);
            Assert.True(s != null);
            Host.Run(0.2f);
            Assert.True(s == null);
        }

        [Fact]
        public void SelfDestroyDeactivatesAndRestartsItsTimerOnEachEnable()
        {
            var s = Make<SelfDestroy>(d => d.Initialize(0.5f, SelfDestroy.KillType.DEACTIVATE));
            Host.Run(0.6f);
            Assert.False(s.gameObject.activeSelf);
            s.gameObject.SetActive(true);
            Host.Run(0.3f);
            Assert.True(s.gameObject.activeSelf);
            Host.Run(0.3f);
            Assert.False(s.gameObject.activeSelf);
        }

        [Fact]
        public void NonAndroidOnlyDropsItsObjectOnThisPlatform()
        {
            var n = Make<NonAndroidOnly>();
            Host.Step();
            Assert.True(n == null);
        }

        [Fact]
        public void ToggleAudioTurnsItsSourceOffAndOnAgain()
        {
            var t = Make<ToggleAudio>(a => a.gameObject.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/music"));
            var source = t.GetComponent<AudioSource>();
            Assert.True(source.isPlaying);
            t.Toggle(false);
            Assert.False(source.enabled);
            source.Stop();
            t.Toggle(true);
            Assert.True(source.enabled);
            Assert.True(source.isPlaying);
        }
    }
}
