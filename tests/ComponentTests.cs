using System.Collections.Generic;
using GALDETRO.Animation;
using GALDETRO.GamePlay;
using GALDETRO.GamePlay.ArealActivation;
using GALDETRO.GamePlay.GameLogicHelper;
using GALDETRO.GamePlay.Movement;
using GALDETRO.GamePlay.RoadLine;
using GALDETRO.Host;
using GALDETRO.Pooling;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace GALDETRO.Tests
{
    /// <summary>Shared components and the engine behaviours they rest on, movement and activation.</summary>
    public class ComponentTests : World
    {
        [Fact]
        public void SimplePoolHandsOutItsCopiesThenGrowsByCloningThePrototype()
        {
            var prototype = Build.Add<RecyclableParticlesSystem>(Build.Prefab("Particles"));
            var pool = Build.Add<SimplePool>(Build.Obj("Pool"), "initialInstances", 2, "recyclableObjectPrototype", prototype);
            Build.ActivateAll();

            var taken = new List<RecyclableParticlesSystem>();
            // The pool starts with two instances, so the third TakeOne finds it empty. Getting
            // three distinct objects, none of them the prototype, shows that it grows by cloning
            // rather than handing out its template.
            for (int i = 0; i < 3; i++)
                taken.Add(pool.TakeOne<RecyclableParticlesSystem>());

            Assert.All(taken, t => Assert.True(t.gameObject.activeSelf));
            Assert.All(taken, t => Assert.Same(pool, t.Pool));
            Assert.Equal(3, new HashSet<RecyclableParticlesSystem>(taken).Count);
            Assert.DoesNotContain(prototype, taken);
            // The returned object is deactivated, and as the only free one it must be the very
            // object the next TakeOne gives back.
            pool.ReAddRecylableObject(taken[0]);
            Assert.False(taken[0].gameObject.activeSelf);
            Assert.Same(taken[0], pool.TakeOne<RecyclableParticlesSystem>());
        }

        [Fact]
        public void ClonedRoadSegmentPointsAtItsOwnElementsAndActivationObjects()
        {
            var segment = Build.Obj("Segment");
            var element = Build.Obj("Coin", segment.transform, 3, 1);
            var activation = Build.Add<ArealActivationObject>(element, "activationTransformLeft", element.transform,
                "activationTransformRight", element.transform, "activationObject", element);
            var road = Build.Add<RoadSegment>(segment, "segmentLength", 10.24f,
                "roadElements", new[] { element }, "arealActivationObjects", new[] { activation });
            Build.ActivateAll();

            // Instantiating the RoadSegment clones its whole object. The checks need the copy's
            // RoadElements and ArealActivationObjects to name the cloned coin rather than the
            // original, and need that coin to keep its place (3, 1, 0) under the copy.
            var clone = Object.Instantiate(road);

            Assert.NotSame(element, clone.RoadElements[0]);
            Assert.Same(clone.transform, clone.RoadElements[0].transform.parent);
            Assert.Same(clone.RoadElements[0], clone.ArealActivationObjects[0].ActivationObject);
            Assert.Equal(new Vector3(3, 1, 0), clone.RoadElements[0].transform.position);
        }

        [Fact]
        public void MoveToReachesItsTargetOverItsDuration()
        {
            var end = Build.Obj("End", null, 10, 4);
            var mover = Build.Obj("Mover");
            var moveTo = Build.Add<MoveTo>(mover, "subjectTransform", mover.transform, "endTransform", end.transform, "duration", 1f);
            Build.ActivateAll();
            bool finished = false;

            // The end sits at (10, 4). After 0.5 s of a 1 s move, x must lie between 4 and 6,
            // about halfway. Only after 1.1 s in all must the mover sit exactly on the end with
            // the callback run.
            moveTo.StartMoving(mover.transform, 1f, () => finished = true);
            Frames(0.5f);
            Assert.InRange(mover.transform.position.x, 4f, 6f);
            Assert.False(finished);
            Frames(0.6f);
            Assert.Equal(new Vector3(10, 4, 0), mover.transform.position);
            Assert.True(finished);
        }

        [Fact]
        public void ActivationObjectUsesTheRightTransformsScaleForItsRightEdge()
        {
            var reference = Build.Obj("Player");
            Build.Add<ArealActivationGlobal>(Build.Obj("Areal"), "referenceTransform", reference.transform);
            var item = Build.Obj("Item", null, 5, 0);
            var left = Build.Obj("Left", item.transform);
            var right = Build.Obj("Right", item.transform);
            right.transform.localScale = new Vector3(2, 1, 1);
            // Left and Right both sit at the item's x of 5 and differ only in Right's x scale of
            // 2. destroyWhenDeactivated false keeps the item, so its activeSelf can still be read
            // once it leaves the area.
            var activation = Build.Add<ArealActivationObject>(item, "activationTransformLeft", left.transform,
                "activationTransformRight", right.transform, "activationObject", item, "destroyWhenDeactivated", false);
            Build.ActivateAll();

            ArealActivationGlobal.Current.AddNewActivationObject(activation);
            Assert.True(item.activeSelf);

            // The item is expected to stay active with the reference at x 16.5 and to go inactive
            // at 19, so the right edge must reach past 16.5 but not as far as 19.
            reference.transform.position = new Vector3(16.5f, 0, 0);
            Frames(Step);
            Assert.True(item.activeSelf);

            reference.transform.position = new Vector3(19f, 0, 0);
            Frames(Step);
            Assert.False(item.activeSelf);
        }

        [Fact]
        public void TimeTriggerCountingFromAwakeFiresAfterItsTime()
        {
            // countingDownFlag makes the countdown run without any call, so activation and elapsed
            // time alone decide it: not fired at 0.5 s, fired by 1.1 s.
            var trigger = Build.Add<TimeTrigger>(Build.Obj("Trigger"), "countingDownFlag", true, "countDownTime", 1f);
            bool fired = false;
            Build.Listen(trigger, "FinishCountingEvent", () => fired = true);
            Build.ActivateAll();

            Frames(0.5f);
            Assert.False(fired);
            Frames(0.6f);
            Assert.True(fired);
        }

        [Fact]
        public void LateInvokerFiresItsAwakeEventOnceAndARandomTriggerEnabledAgainFiresFromOneLoop()
        {
            var invoker = Build.Add<LateInvoker>(Build.Obj("Invoker"));
            var trigger = Build.Add<TimeRandomTrigger>(Build.Obj("Trigger"), "minInterval", 1f, "maxInterval", 1f);
            int awakes = 0, triggers = 0;
            Build.Listen(invoker, "awakeEvent", () => awakes++);
            Build.Listen(trigger, "triggeredEvent", () => triggers++);
            Build.ActivateAll();

            // Disabling and re-enabling at 0.5 s must not leave two timer loops. With a fixed 1 s
            // interval, a loop left from the start would fire near 1.0 s and a restarted one near
            // 1.5 s. Both fall inside the 1.8 s run, so a count of exactly one rules out both
            // running.
            Frames(0.5f);
            trigger.enabled = false;
            trigger.enabled = true;
            Frames(1.3f);

            Assert.Equal(1, awakes);
            Assert.Equal(1, triggers);
        }

        [Fact]
        public void FlashingStartedAgainGivesTheRendererBackShownWhenItStops()
        {
            var renderer = Build.Add<SpriteRenderer>(Build.Obj("Blink"));
            var flashing = Build.Add<Flashing>(renderer.gameObject);
            Build.ActivateAll();

            // The first StartFlashing hides the renderer at once, and the second call comes while
            // flashing. After StopFlashing at 0.5 s and 0.7 s more, the renderer must be shown, so
            // the repeated start leaves no cycle that hides it again.
            flashing.StartFlashing();
            Assert.False(renderer.enabled);
            flashing.StartFlashing();
            Frames(0.5f);
            flashing.StopFlashing();
            Frames(0.7f);

            Assert.True(renderer.enabled);
        }

        [Fact]
        public void BouncingObjectLosesHeightAtEachBounce()
        {
            var ground = Build.Obj("Ground");
            var ball = Build.Obj("Ball", null, 0, 3);
            Build.Add<VerticalBouncing>(ball, "ground", ground.transform);
            Build.ActivateAll();

            var peaks = new List<float>();
            float previous = 3, peak = 0;
            bool rising = false;
            // 360 frames of 1/60 s give six seconds. A peak is recorded when the height falls
            // after having risen. At that moment peak still holds the previous frame's height,
            // which is the local maximum. The start at 3 is not counted because rising begins
            // false.
            for (int frame = 0; frame < 60 * 6; frame++)
            {
                StandIn.Frame(1f / 60f);
                float y = ball.transform.position.y;
                if (y > previous)
                    rising = true;
                else if (rising && y < previous)
                {
                    peaks.Add(peak);
                    rising = false;
                }
                peak = y;
                previous = y;
            }

            Assert.True(peaks.Count >= 2);
            for (int i = 1; i < peaks.Count; i++)
                Assert.True(peaks[i] < peaks[i - 1], string.Join(", ", peaks));
        }

        [Fact]
        public void AnimationFinishesAfterItsTimeWhileALoopNeverFinishes()
        {
            var model = Build.Obj("Model");
            Build.Add<SkeletonAnimation>(model);
            AnimationController animation = Build.Add<SpineAnimationController>(model);
            Build.ActivateAll();
            int finished = 0;

            // A non-looping animation's callback must not run inside SetAnimation or by 0.4 s, and
            // must have run exactly once by 0.6 s.
            animation.SetAnimation("Flip", false, 2f, () => finished++);
            Assert.Equal(0, finished);
            Frames(0.4f);
            Assert.Equal(0, finished);
            Frames(0.2f);
            Assert.Equal(1, finished);

            // A looping animation never completes, so after 3 s the count stays at 1. This also
            // shows that the first callback did not fire again.
            animation.SetAnimation("Run", true, 1f, () => finished++);
            Frames(3f);
            Assert.Equal(1, finished);
        }
    }
}
