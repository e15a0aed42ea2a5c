// The road-segment scenes and their scene groups (assets). Each scene holds one active root named
// "RoadSegmentsSceneHandler_<scene>" whose RoadSegmentsSceneHandler lists the scene's RoadSegments:
// inactive children at x = 0 (the async cloner needs that), each with its length, its road elements
// (direct children, each an ArealActivationObject on itself, as the async cloner registers only root
// elements) and its pet-summoner flag, as a scene file would hold them. Item positions are local to
// the segment: x along the road, y above (> 0) or below (< 0, for a flipped player) the road line.
// Items that act on the player's position use a HorizontalRangeTrigger whose target is a child bound
// to the player by TransformBinder (a prefab cannot reference the player); the child starts far
// behind, so that nothing fires before the binder first moves it.
using System;
using System.Collections.Generic;
using System.Linq;
using GALDETRO.GamePlay;
using GALDETRO.GamePlay.ArealActivation;
using GALDETRO.GamePlay.GameLogicHelper;
using GALDETRO.GamePlay.Movement;
using GALDETRO.GamePlay.Player;
using GALDETRO.GamePlay.Powerup;
using GALDETRO.GamePlay.Powerup.Fire;
using GALDETRO.GamePlay.RoadLine;
using GALDETRO.GamePlay.RoadLine.RoadSegmentsScene;
using GALDETRO.GamePlay.Tutorial;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace GALDETRO.Host
{
    public static class Segments
    {
        public static RoadSegmentsSceneGroup Tutorial, Endless, Bonus;
        public static RoadSegmentsSceneGroup[] Stories; // story 0..4

        private const float Unit = 10.24f;

        /// <summary>The scenes: name, level, and one fill per segment (in road order).</summary>
        private static readonly (string name, int level, Action<Seg>[] segments)[] scenes =
        {
            // Tutorial: the buttons appear one by one; each highlight freezes time until its tap.
            ("Segments/Tutorial_A", 0, new Action<Seg>[]
            {
                s => s.Text(3, "Welcome! Run and collect the coins").Coins(5, 0.5f, 4)
                      .Buttons(11, false, true, false, true).Highlight(13, 1, "Tap UP to jump")
                      .Deadly(17).CoinArc(12.5f).Text(24, "").Coins(24, 0.5f, 5),
                s => s.Highlight(4, 1, "Tap UP to jump").Highlight(6, 1, "Tap UP again in the air to double jump")
                      .Deadly(11).CoinArc(5.5f, 3.3f).Text(18, "").Coins(18, 0.5f, 5),
                s => s.Buttons(2, false, true, true, true).Highlight(4, 2, "Tap DOWN to run under the road")
                      .Wall(12).Coins(9, -0.7f, 6).Highlight(20, 1, "Tap UP to come back on top")
                      .Text(26, "").Coins(25, 0.5f, 4),
                s => s.Text(2, "Stones give you powers").Stone(5, 0.8f, PowerupKind.Sand).Coins(8, 0.5f, 5)
                      .Buttons(16, true, true, true, false).Highlight(18, 0, "Tap the ability button")
                      .Text(22, "Well done!").TutorialEnd(28),
            }),

            // Story 0: coins and low obstacles, each cleared by one jump (tap UP 1.5-5 units before it; the
            // coins over it show the path); the finish at the end.
            ("Segments/Story0_A", 0, new Action<Seg>[]
            {
                s => s.Coins(2, 0.5f, 4).Hop(9).Hop(24),
                s => s.Coins(2, 0.5f, 4).Hop(9).Hop(24),
                s => s.Coins(2, 0.5f, 4).Hop(9).Coins(19, 0.5f, 4).Finish(28),
            }),
            // Story 1: semi-deadly obstacles, a water stone and the pet.
            ("Segments/Story1_A", 0, new Action<Seg>[]
            {
                s => s.Coins(2, 0.5f, 5).Semi(10).Stone(16, 0.8f, PowerupKind.Water).Hop(22),
                s => s.Coins(3, 0.5f, 8).Deadly(15).Coins(20, 0.5f, 3).PetSummon(26),
                s => s.Coins(4, 0.5f, 6).Semi(14).Deadly(24).Finish(28),
            }),
            // Story 2: fire and thunder stones, a speed-up.
            ("Segments/Story2_A", 0, new Action<Seg>[]
            {
                s => s.Stone(4, 0.8f, PowerupKind.Fire).Deadly(10).Deadly(14).Semi(18).Coins(20, 0.5f, 6).Deadly(28),
                s => s.SpeedUp(2, 1f).Coins(4, 0.5f, 5).Stone(12, 0.8f, PowerupKind.Thunder).Deadly(18).Deadly(24),
                s => s.Coins(4, 0.5f, 6).Deadly(14).Semi(20).Finish(28),
            }),
            // Story 3: walls to run under (flip), a wind stone.
            ("Segments/Story3_A", 0, new Action<Seg>[]
            {
                s => s.Coins(2, 0.5f, 5).Wall(12).Coins(10, -0.7f, 4).Under(22).Deadly(26),
                s => s.Stone(4, 0.8f, PowerupKind.Wind).Coins(6, 0.5f, 6).Wall(16).Under(26),
                s => s.Coins(4, 0.5f, 6).Wall(14).Finish(26),
            }),
            // Story 4: everything, a sand stone and a speed-up.
            ("Segments/Story4_A", 0, new Action<Seg>[]
            {
                s => s.Stone(3, 0.8f, PowerupKind.Sand).Deadly(9).Semi(14).Wall(20).Under(27),
                s => s.SpeedUp(2, 1f).Coins(4, 0.5f, 6).Deadly(12).Deadly(17).Stone(21, 0.8f, PowerupKind.Fire).Deadly(27),
                s => s.Coins(3, 0.5f, 5).Wall(10).Semi(18).Deadly(22).Finish(28),
            }),

            // Endless, three levels of two scenes each.
            ("Segments/Endless_L0A", 0, new Action<Seg>[]
            {
                s => s.Coins(2, 0.5f, 6).Hop(14).Coins(23, 0.5f, 5),
                s => s.Coins(2, 0.5f, 4).Deadly(10).Stone(18, 0.8f, PowerupKind.Sand).Deadly(26),
            }),
            ("Segments/Endless_L0B", 0, new Action<Seg>[]
            {
                s => s.Coins(2, 0.5f, 8).Semi(16).Coins(20, 0.5f, 5),
                s => s.Hop(8).Coins(17, 0.5f, 4).Deadly(24),
            }),
            ("Segments/Endless_L1A", 1, new Action<Seg>[]
            {
                s => s.Stone(3, 0.8f, PowerupKind.Water).Deadly(10).Deadly(16).Semi(22).Coins(24, 0.5f, 5),
                s => s.Coins(3, 0.5f, 6).Deadly(14).Coins(18, 0.5f, 4).PetSummon(26),
            }),
            ("Segments/Endless_L1B", 1, new Action<Seg>[]
            {
                s => s.Stone(3, 0.8f, PowerupKind.Fire).Wall(12).Coins(10, -0.7f, 4).Under(22),
                s => s.SpeedUp(2, 0.5f).Coins(4, 0.5f, 6).Deadly(14).Semi(20).Deadly(27),
            }),
            ("Segments/Endless_L2A", 2, new Action<Seg>[]
            {
                s => s.Stone(2, 0.8f, PowerupKind.Thunder).Deadly(8).Deadly(12).Wall(18).Under(26),
                s => s.Coins(3, 0.5f, 5).Semi(10).Deadly(15).Deadly(20).Wall(27),
            }),
            ("Segments/Endless_L2B", 2, new Action<Seg>[]
            {
                s => s.Stone(2, 0.8f, PowerupKind.Wind).Deadly(9).Under(15).Wall(21).Deadly(27),
                s => s.SpeedUp(2, 0.5f).Coins(4, 0.5f, 5).Deadly(12).Semi(17).Deadly(23).Deadly(28),
            }),

            // The pet bonus: rows of coins across the dash range, then the way back to the game.
            ("Segments/Bonus_A", 0, new Action<Seg>[]
            {
                s => s.Coins(1, 0f, 10).Coins(4, 2f, 8).Coins(4, -2f, 8).Coins(14, 1f, 8).Coins(14, -1f, 8).MoveBack(27),
            }),
        };

        /// <summary>Makes the groups and registers a builder per segment scene. Safe to call again:
        /// the groups are made anew.</summary>
        public static void Register(Dictionary<string, Action<Scene>> builders)
        {
            Tutorial = Group("TutorialSegments", "Segments/Tutorial_");
            Stories = Enumerable.Range(0, 5).Select(i => Group("Story" + i + "Segments", "Segments/Story" + i + "_")).ToArray();
            Endless = Group("EndlessSegments", "Segments/Endless_");
            Bonus = Group("BonusSegments", "Segments/Bonus_");
            foreach (var scene in scenes)
            {
                var (name, level, segments) = scene;
                builders[name] = _ => BuildScene(name, level, segments);
            }
        }

        /// <summary>A scene group asset over the scenes whose names start with the prefix.</summary>
        private static RoadSegmentsSceneGroup Group(string name, string prefix)
        {
            var chosen = scenes.Where(s => s.name.StartsWith(prefix, StringComparison.Ordinal)).ToArray();
            var group = ScriptableObject.CreateInstance<RoadSegmentsSceneGroup>();
            group.name = name;
            Build.Set(group, "allSceneNames", chosen.Select(s => s.name).ToArray());
            Build.Set(group, "scenesLevels", chosen.Select(s => s.level).ToArray());
            Build.Set(group, "allLevelSorted", chosen.Select(s => s.level).Distinct().OrderBy(l => l).ToArray());
            return group;
        }

        private static void BuildScene(string name, int level, Action<Seg>[] fills)
        {
            var root = Build.Obj(RoadSegmentsSceneHandler.GetObjectNameFromSceneName(name));
            var segments = new List<RoadSegment>();
            for (int i = 0; i < fills.Length; i++)
            {
                var seg = new Seg(root.transform, name.Substring(name.IndexOf('/') + 1) + "_" + i);
                fills[i](seg);
                segments.Add(seg.Done());
            }
            Build.Add<RoadSegmentsSceneHandler>(root, "level", level, "roadSegments", segments);
        }

        /// <summary>One road segment being filled: its elements are its direct children.</summary>
        private sealed class Seg
        {
            private readonly GameObject go;
            private readonly List<GameObject> elements = new List<GameObject>();
            private readonly List<ArealActivationObject> areal = new List<ArealActivationObject>();
            private float length = 3 * Unit;
            private bool pet;

            public Seg(Transform handler, string name)
            {
                go = Build.Obj(name, handler);
                go.SetActive(false);
            }

            public RoadSegment Done() => Build.Add<RoadSegment>(go, "segmentLength", length, "containPetSummoner", pet,
                "roadElements", elements, "arealActivationObjects", areal);

            /// <summary>A road element: activated near the player, destroyed once left behind
            /// (keepRight: how far behind it stays alive, for items that still run coroutines).</summary>
            private GameObject Element(string name, float x, float y, float keepRight = 1f)
            {
                var e = Build.Obj(name, go.transform, x, y);
                areal.Add(Build.Add<ArealActivationObject>(e, "activationTransformLeft", e.transform,
                    "activationTransformRight", e.transform, "offsetLeft", 1f, "offsetRight", keepRight,
                    "destroyWhenDeactivated", true, "activationObject", e));
                elements.Add(e);
                return e;
            }

            private InteractiveItem Item(GameObject e, float w, float h, PlayerCollisionEvent hit, float value = 0,
                bool fill = false)
            {
                var item = Build.Add<InteractiveItem>(e, "playerCollisionEvent", hit,
                    "eventParameter", new GaldetroEventParameter { Float = value, Name = e.name },
                    "fillSkill", fill, "fillScore", fill);
                var box = e.GetComponent<BoxCollider2D>();
                box.isTrigger = true;
                box.size = new Vector2(w, h);
                return item;
            }

            /// <summary>A child kept at the position of a player transform, as a target.</summary>
            private static Transform Bound(GameObject e, TransformBindingTarget target)
            {
                var b = Build.Obj("Bound" + target, e.transform, -100, 0);
                Build.Add<TransformBinder>(b, "targetBinding", target);
                return b.transform;
            }

            /// <summary>An element that calls its listeners once the player comes within reach.</summary>
            private GameObject Trigger(string name, float x, float reach, Func<GameObject, UnityAction> call,
                float keepRight = 1f)
            {
                var e = Element(name, x, 0, keepRight);
                var trigger = Build.Add<HorizontalRangeTrigger>(e, "targetTransform", Bound(e, TransformBindingTarget.PlayerTransform),
                    "triggerDistance", reach);
                Build.Listen(trigger, "objectInRangeEvent", call(e));
                return e;
            }

            // Coins: counted on contact, then hidden; the magnet pulls them to the player's weak point.
            public Seg Coin(float x, float y, float value = 1)
            {
                var e = Element("Coin", x, y);
                var item = Item(e, 0.6f, 0.6f, PlayerCollisionEvent.HitCoin, value);
                var hide = Build.Add<DestroyerSimple>(e);
                Build.Listen(item, "CollideWithPlayerEvent", hide.StartDestroying);
                var pull = Build.Add<MoveTo>(e, "subjectTransform", e.transform,
                    "endTransform", Bound(e, TransformBindingTarget.PlayerWeakPoint), "duration", 0.25f);
                Build.Listen(Build.Add<PlayerMagneticInformer>(e, "maxEffectiveDistanceX", 5f), "inMagneticRangeEvent", pull.StartMoving);
                return this;
            }

            public Seg Coins(float x, float y, int count, float dx = 1.2f)
            {
                for (int i = 0; i < count; i++)
                    Coin(x + i * dx, y);
                return this;
            }

            /// <summary>Coins along the path of a jump that starts at (x, y) (the GamePlay scene's player:
            /// run 6, jump 14, gravity 25: 1.1 s in the air, 6.7 units long, 3.9 high).</summary>
            public Seg CoinArc(float x, float y = 0, int count = 6)
            {
                const float run = 6, jump = 14, gravity = 25;
                for (int i = 0; i < count; i++)
                {
                    float t = (i + 0.75f) / (count + 0.5f) * 2 * jump / gravity;
                    Coin(x + run * t, y + jump * t - gravity / 2 * t * t + 0.8f);
                }
                return this;
            }

            // Obstacles: green power (shield, bullets, pet) explodes them and fills skill and score; the
            // fire stone's bullets aim at them.
            private Seg Obstacle(string name, float x, float y, float w, float h, PlayerCollisionEvent hit)
            {
                var e = Element(name, x, y);
                var item = Item(e, w, h, hit, 0, true);
                Build.Add<FireTarget>(e);
                var explode = Build.Add<ExplosiveDestroyerInvoker>(e, "objectToDestroy", e, "explosionPosition", e.transform,
                    "explosionKind", ExplosionKind.Common);
                Build.Listen(item, "CollideWithGreenPowerEvent", explode.ExplodeUsingInteractiveItem);
                return this;
            }

            /// <summary>A low deadly obstacle on the road: a jump clears it.</summary>
            public Seg Deadly(float x) => Obstacle("Rock", x, 0.55f, 0.8f, 0.9f, PlayerCollisionEvent.HitDeadlyObstacle);

            /// <summary>A low obstacle with the coins of a jump over it (tap UP 1.5-5 units before it).</summary>
            public Seg Hop(float x) => Deadly(x).CoinArc(x - 3.5f);

            /// <summary>A tall deadly wall above the road: run under the road (flip) to pass it.</summary>
            public Seg Wall(float x) => Obstacle("Wall", x, 3f, 0.8f, 5f, PlayerCollisionEvent.HitDeadlyObstacle);

            /// <summary>A deadly obstacle under the road, for a flipped player.</summary>
            public Seg Under(float x) => Obstacle("Stalactite", x, -0.7f, 0.8f, 1.2f, PlayerCollisionEvent.HitDeadlyObstacle);

            /// <summary>A semi-deadly obstacle: burns the road line.</summary>
            public Seg Semi(float x) => Obstacle("Fire", x, 0.45f, 0.8f, 0.7f, PlayerCollisionEvent.HitSemiDeadlyObstacle);

            /// <summary>A powerup stone: activates its kind, then hides.</summary>
            public Seg Stone(float x, float y, PowerupKind kind)
            {
                var e = Element(kind + "Stone", x, y);
                var item = Item(e, 0.8f, 0.8f, PlayerCollisionEvent.HitPowerUp);
                var activator = Build.Add<PowerupActivator>(e, "powerupKind", kind, "delayTime", 0.5f);
                Build.Listen(item, "CollideWithPlayerEvent", activator.Activate, Build.Add<DestroyerSimple>(e).StartDestroying);
                return this;
            }

            /// <summary>The pet summoner; the segment stops the road after it until the bonus ends.</summary>
            public Seg PetSummon(float x)
            {
                pet = true;
                var e = Element("PetSummoner", x, 0.8f);
                var item = Item(e, 0.8f, 1.6f, PlayerCollisionEvent.None);
                Build.Listen(item, "CollideWithPlayerEvent", Build.Add<PetSummoner>(e).SummonPet, Build.Add<DestroyerSimple>(e).StartDestroying);
                return this;
            }

            /// <summary>The end of the bonus: a post as tall as the dash range sends the pet back.</summary>
            public Seg MoveBack(float x)
            {
                var e = Element("BackToGame", x, 0);
                var item = Item(e, 0.8f, 10f, PlayerCollisionEvent.None);
                Build.Listen(item, "CollideWithPlayerEvent", Build.Add<DestroyerSimple>(e).StartDestroying, Build.Add<PetSummoner>(e).MoveBackToGame);
                return this;
            }

            /// <summary>The story's finish; stays alive while its end-game timer runs.</summary>
            public Seg Finish(float x)
            {
                Trigger("Finish", x, 0.5f, e => Build.Add<FinishStoryItemController>(e, "timeBeforeEndGame", 3f).EndGame, 60f);
                return this;
            }

            public Seg SpeedUp(float x, float add)
            {
                Trigger("SpeedUp", x, 0.5f, e => Build.Add<PlayerSpeedUp>(e, "addingSpeed", add).AddSpeed);
                return this;
            }

            public Seg Text(float x, string text)
            {
                Trigger("TutorialText", x, 0.5f, e => Build.Add<TutorialTextRoadLineItem>(e, "tutorialText", text).SetTutorialText);
                return this;
            }

            public Seg Buttons(float x, bool ability, bool up, bool down, bool abilityLock)
            {
                Trigger("TutorialButtons", x, 0.5f, e => Build.Add<TutorialButtonsActivationRoadLineItem>(e,
                    "abilityButton", ability, "upButton", up, "downButton", down, "abilityLock", abilityLock).SetButtonsActivation);
                return this;
            }

            /// <summary>Highlights a button (0 ability, 1 up, 2 down) and freezes time until it is tapped.</summary>
            public Seg Highlight(float x, int button, string text)
            {
                Trigger("TutorialHighlight", x, 0.5f, e => Build.Add<TutorialButtonsHighlightRoadLineItem>(e,
                    "messageText", text, "button", button).StartHighlighting);
                return this;
            }

            public Seg TutorialEnd(float x)
            {
                Trigger("FinishTutorial", x, 0.5f, e => Build.Add<FinishTutorial>(e).Finish);
                return this;
            }
        }
    }
}
