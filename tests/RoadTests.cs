/*
 * Tests the road segment sources: EndlessRoadSegments fed by RoadSegmentsGroup assets, the
 * asynchronous clone loader with cancellation, and the level route of a RoadSegmentsSceneGroup.
 * Groups and prefabs are made in code with Build, private serialized fields are set by name, and
 * ActivateAll then wakes the components.
 */
using System.Collections.Generic;
using System.Linq;
using GALDETRO.CloneAsync;
using GALDETRO.GamePlay.CloneRoadSegment;
using GALDETRO.GamePlay.RoadLine;
using GALDETRO.GamePlay.RoadLine.SegmentsReposity;
using GALDETRO.Host;
using UnityEngine;
using Xunit;

namespace GALDETRO.Tests
{
    /// <summary>The segment sources' rules: levels in order, shuffled within each level, then the extreme levels.</summary>
    public class RoadTests : World
    {
        /// <summary>
        /// Builds a group of the given level holding one named prefab segment of length 10.24.
        /// </summary>
        private static RoadSegmentsGroup Group(int level, string segmentName)
        {
            var group = ScriptableObject.CreateInstance<RoadSegmentsGroup>();
            group.Level = level;
            group.RoadSegments = new List<RoadSegment> { Build.Add<RoadSegment>(Build.Prefab(segmentName), "segmentLength", 10.24f) };
            return group;
        }

        [Fact]
        public void EndlessSegmentsComeLevelByLevelShuffledWithinALevelThenFromTheExtremeLevels()
        {
            var groups = new[] { Group(1, "C"), Group(0, "A"), Group(0, "B"), Group(2, "D") };
            var firstTwo = new HashSet<string>();
            // Twenty seeds show that the order within level 0 varies; if it were fixed, firstTwo
            // would end with one name.
            for (int seed = 0; seed < 20; seed++)
            {
                Random.InitState(seed);
                // Groups are passed out of level order, and firstExtremeLevel 2 makes level 2 the
                // pool used once the levels run out.
                var endless = Build.Add<EndlessRoadSegments>(Build.Obj("Endless"), "firstExtremeLevel", 2, "roadSegmentsGroups", groups);
                Build.ActivateAll();
                // Clone names carry a "(Clone)" suffix, which is stripped before comparing.
                var names = Enumerable.Range(0, 8).Select(_ => endless.NextRoadSegment().name.Replace("(Clone)", "")).ToArray();

                // With groups at levels 0, 0, 1 and 2, the first two are A and B in either order,
                // then C from level 1, then D for every later segment.
                Assert.Equal(new[] { "A", "B" }, names.Take(2).OrderBy(n => n));
                Assert.Equal(new[] { "C", "D", "D", "D", "D", "D" }, names.Skip(2));
                firstTwo.Add(names[0]);
            }
            Assert.Equal(2, firstTwo.Count);
        }

        [Fact]
        public void ACloneRequestCancelledWhileItsJobRunsIsDroppedAndTheNextGetsOnlyItsOwnSegments()
        {
            var loader = Build.Add<CloneRoadSegmentLoader>(Build.Obj("Loader"));
            Build.Add<CloneAsyncGlobal>(Build.Obj("CloneAsync"));
            Build.ActivateAll();
            loader.AddToDictionary("A", new[] { Build.Add<RoadSegment>(Build.Prefab("A"), "segmentLength", 1f) });
            loader.AddToDictionary("B", new[] { Build.Add<RoadSegment>(Build.Prefab("B"), "segmentLength", 2f) });
            var finished = new List<string>();
            System.Action<RoadSegment[]> Record(string name) => result => finished.Add(name + " " + string.Join(" ", result.Select(s => s.SegmentLength)));
            loader.AddClonningRoadSegmentsSceneRequest("A", Record("A"));
            // One frame lets A's clone job start before the cancel.
            StandIn.Frame(Step);

            // Cancelling drops A's callback, so only B reports, and only with its own segment of
            // length 2.
            loader.CancelAllCurrentRequests();
            loader.AddClonningRoadSegmentsSceneRequest("B", Record("B"));
            Frames(0.5f);

            Assert.Equal(new[] { "B 2" }, finished);
        }

        [Fact]
        public void SceneGroupRouteRunsThroughTheLevelsInOrderAndTheExtremeSceneComesFromTheTopLevels()
        {
            var group = ScriptableObject.CreateInstance<RoadSegmentsSceneGroup>();
            // There are five scenes at levels 1, 0, 2, 0 and 1, and allLevelSorted lists the
            // distinct levels in ascending order.
            Build.Set(group, "allSceneNames", new[] { "L1a", "L0a", "L2a", "L0b", "L1b" });
            Build.Set(group, "scenesLevels", new[] { 1, 0, 2, 0, 1 });
            Build.Set(group, "allLevelSorted", new[] { 0, 1, 2 });

            // The route holds indexes into AllSceneNames, not names.
            var route = group.EndlessBeforeExtremeRoute.Select(i => group.AllSceneNames[i]).ToArray();

            // The route runs level by level in ascending order, with no fixed order inside a
            // level: two level 0 scenes, two level 1 scenes, then the one level 2 scene.
            Assert.Equal(new[] { "L0a", "L0b" }, route.Take(2).OrderBy(n => n));
            Assert.Equal(new[] { "L1a", "L1b" }, route.Skip(2).Take(2).OrderBy(n => n));
            Assert.Equal("L2a", route[4]);
            // An argument of 2 draws only from the top two levels, 1 and 2; an argument of 4 asks
            // for more levels than the three there are, and that throws.
            for (int i = 0; i < 10; i++)
                Assert.Contains(group.GetExtremeSceneName(2), new[] { "L1a", "L1b", "L2a" });
            Assert.Throws<System.Exception>(() => group.GetExtremeSceneName(4));
        }
    }
}
