// "Scenes/GamePlay", loaded additively by the preloader: the player with its state machine, the road
// line, camera, road spawner and its reposities, backgrounds and clouds, the pet, the powerup
// controllers, explosions, progress, HUD, pause and game-over panels, tap buttons and the tutorial UI,
// wired to each other. Roots are made in the Awake order the code needs: StaticReset,
// then InteractiveItemGlobalInitializer, TransformBinderGlobal and MeshSpriteGlobal, then the rest.
// World: the road line at y = 0, the player starts at x = 0 and runs right; the camera follows the
// player in x; the pet's waypoints hang on the camera. Prefabs (bullets, particles) are assets, built once.
using System.Linq;
using GALDETRO.Animation;
using GALDETRO.GamePlay;
using GALDETRO.GamePlay.ArealActivation;
using GALDETRO.GamePlay.Background;
using GALDETRO.GamePlay.GameLogicHelper;
using GALDETRO.GamePlay.Movement;
using GALDETRO.GamePlay.Pet;
using GALDETRO.GamePlay.Pet.Dashing;
using GALDETRO.GamePlay.Player;
using GALDETRO.GamePlay.Player.StateMachine;
using GALDETRO.GamePlay.Player.StateMachine.DieStates;
using GALDETRO.GamePlay.Powerup;
using GALDETRO.GamePlay.Powerup.Fire;
using GALDETRO.GamePlay.Powerup.Water;
using GALDETRO.GamePlay.Progress;
using GALDETRO.GamePlay.RoadLine;
using GALDETRO.GamePlay.RoadLine.SegmentsReposity;
using GALDETRO.GamePlay.RoadLine.SegmentsReposity.RoadSegmentsScene;
using GALDETRO.GamePlay.Sound;
using GALDETRO.GamePlay.Tutorial;
using GALDETRO.GamePlay.UI;
using GALDETRO.GamePlay.UI.GameOverPanel;
using GALDETRO.Platform.Analytics;
using GALDETRO.Pooling;
using GALDETRO.UI;
using GALDETRO.UI.Movement;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GALDETRO.Host
{
    public static partial class Scenes
    {
        private static void BuildGamePlay(Scene scene) => new GamePlayScene().Make();

        private static RecyclableObject fireBulletPrefab, waterBulletPrefab;
        private static RecyclableObject[] explosionPrefabs;

        /// <summary>Prefab: a fire bullet that flies to its target (FireBulletController + MoveBetween).</summary>
        private static RecyclableObject FireBulletPrefab()
        {
            if (fireBulletPrefab == null)
            {
                var go = Build.Prefab("FireBullet");
                fireBulletPrefab = Build.Add<FireBulletController>(go, "moveBetween", Build.Add<MoveBetween>(go), "chasingDuration", 0.2f);
            }
            return fireBulletPrefab;
        }

        /// <summary>Prefab: a water bullet that runs ahead of the player, a "GreenPower" trigger.</summary>
        private static RecyclableObject WaterBulletPrefab()
        {
            if (waterBulletPrefab == null)
            {
                var go = Build.Prefab("WaterBullet");
                go.tag = "GreenPower";
                Build.Add<LinearMover>(go, "velocity", Velocity(16, 0, true, false));
                var box = Build.Add<BoxCollider2D>(go);
                box.isTrigger = true;
                box.size = new Vector2(0.5f, 0.5f);
                Build.Add<ExplosionKindTag>(go, "explosionKind", ExplosionKind.Water);
                waterBulletPrefab = Build.Add<WaterBulletController>(go, "speedRelativeToPlayer", 10f, "exitDistance", 10f);
            }
            return waterBulletPrefab;
        }

        /// <summary>Prefabs: the explosion particles, one per ExplosionKind (Common, Fire, Water).</summary>
        private static RecyclableObject[] ExplosionPrefabs()
        {
            if (explosionPrefabs == null)
                explosionPrefabs = new[] { "CommonExplosion", "FireExplosion", "WaterExplosion" }
                    .Select(name => (RecyclableObject)Build.Add<RecyclableParticlesSystem>(Build.Prefab(name))).ToArray();
            return explosionPrefabs;
        }

        private static FlexibleVector3 Velocity(float x, float y, bool activeX, bool activeY) =>
            new FlexibleVector3 { OriginalVector = new Vector3(x, y, 0), ActiveX = activeX, ActiveY = activeY };

        private sealed class GamePlayScene
        {
            private const float Speed = 6f; // the pet's forward speed, as the player's initial speed

            // Roots, in Awake order.
            private readonly GameObject staticReset = Build.Obj("StaticReset");
            private readonly GameObject initializer = Build.Obj("InteractiveItemGlobalInitializer");
            private readonly GameObject binder = Build.Obj("TransformBinderGlobal");
            private readonly GameObject meshSprite = Build.Obj("MeshSpriteGlobal");
            private readonly GameObject explosions = Build.Obj("ExplosiveDestroyerGlobal");
            private readonly GoogleAnalyticsComponent analytics = Analytics("GamePlay");
            private readonly GameObject progress = Build.Obj("Progress");
            private readonly GameObject game = Build.Obj("GameController");
            private readonly GameObject roadLineObject = Build.Obj("RoadLine");
            private readonly GameObject cameraObject = Build.Obj("Camera");
            private readonly GameObject playerObject = Build.Obj("Player");
            private readonly GameObject dustObject = Build.Obj("Dust");
            private readonly GameObject road = Build.Obj("Road");
            private readonly GameObject backgrounds = Build.Obj("Backgrounds");
            private readonly GameObject cloud = Build.Obj("Cloud");
            private readonly GameObject coinsDash = Build.Obj("CoinsDash", null, 0, 15);
            private readonly GameObject pet = Build.Obj("Pet", null, -100, 10);
            private readonly GameObject powerups = Build.Obj("PowerupControllersManager");
            private readonly GameObject bulletPools = Build.Obj("BulletPools");
            private readonly GameObject music = Build.Obj("Music");
            private readonly GameObject canvas = Build.Obj("Canvas");
            private readonly GameObject tutorial = Build.Obj("Tutorial");
            private GameObject controls;

            private ScoreProgress score;
            private CoinProgress coins;
            private DistanceProgress distance;
            private SkillFillingProgress skill;
            private GameController gameController;
            private GameInput gameInput;
            private RoadLineController roadLine;
            private RoadLineBurner burner;
            private Camera camera;
            private ActionCameraController actionCamera;
            private CameraZoom cameraZoom;
            private PlayerStateMachine stateMachine;
            private PlayerInformation playerInformation;
            private PlayerCollisionHandler collisionHandler;
            private PlayerDistanceTracker distanceTracker;
            private LinearMover playerMover;
            private MountStateController mount;
            private DustController dust;
            private Transform mountPoint;
            private Transform weakPoint, powerupBar;
            private GameObject greenPower, defenseCircle, surroundingFire, magicBow, sandShield;
            private FiringPositionProvider fireFrom, waterFrom;
            private RoadSegmentsSpawner spawner;
            private EndlessRoadSegmentsScene endlessReposity;
            private MultipleBackgroundsController multipleBackgrounds;
            private CloudController cloudController;
            private PetStateMachine petMachine;
            private SummonStateController summon;
            private MoveBackToGameStateController moveBack;
            private PowerupControllersManager powerupManager;
            private ContentRefresher hud;
            private MileStoneDisplay mileStone;
            private Button pauseButton;
            private TutorialInputItem upItem, downItem, abilityItem;
            private GameObject abilityLock;
            private GameObject gameOverPanel, pausePanel;
            private GameOverSoundController gameOverSound;
            private SubmitHighScore submitHighScore;

            public void Make()
            {
                Globals();
                ProgressObjects();
                GameControllerObject();
                RoadLineObject();
                CameraRig();
                DustObject();
                PlayerObject();
                RoadObjects();
                BackgroundObjects();
                PetObject();
                PowerupObjects();
                MusicObject();
                Hud();
                Controls();
                PausePanelObject();
                GameOverPanelObject();
                TutorialUi();
                Wire();
            }

            private void Globals()
            {
                Build.Add<StaticReset>(staticReset);
                Build.Add<TransformBinderGlobal>(binder);
                Build.Add<MeshSpriteGlobal>(meshSprite, "shader", Shader.Find("Sprites/Default"));
                var prefabs = ExplosionPrefabs();
                SimplePool ExplosionPool(string name, RecyclableObject prototype) => Build.Add<SimplePool>(Build.Obj(name, explosions.transform),
                    "initialInstances", 5, "recyclableObjectPrototype", prototype, "alwaysAvailable", true);
                Build.Add<ExplosiveDestroyerGlobal>(explosions, "CommonExplosionPool", ExplosionPool("CommonExplosionPool", prefabs[0]),
                    "FireExplosionPool", ExplosionPool("FireExplosionPool", prefabs[1]), "WaterExplosionPool", ExplosionPool("WaterExplosionPool", prefabs[2]));
            }

            private void ProgressObjects()
            {
                score = Build.Add<ScoreProgress>(progress, "scorePerDistance", 1f, "scorePerCoinHit", 1f, "scorePerOstacleDestroyed", 1f);
                coins = Build.Add<CoinProgress>(progress);
                distance = Build.Add<DistanceProgress>(progress);
                skill = Build.Add<SkillFillingProgress>(progress, "fillingPerCoin", 0.03f, "fillingPerDestroyedObstacle", 0.01f);
            }

            /// <summary>GameController with its loader and saver, GameInput, focus pause, high-score submit, game-over sound.</summary>
            private void GameControllerObject()
            {
                var save = Build.Add<SaveGameProgress>(game, "scoreProgress", score, "coinProgress", coins);
                gameController = Build.Add<GameController>(game, "sceneLoader", SceneLoader(game), "saveGameProgress", save);
                gameInput = Build.Add<GameInput>(game);
                Build.Add<PauseGameWhenLostFocus>(game, "pauseGameWhenLostFocus", true);
                submitHighScore = Build.Add<SubmitHighScore>(game);
                gameOverSound = Build.Add<GameOverSoundController>(game, "winBackgroundMusic", Build.Clip("WinMusic"),
                    "winEffectSound", Build.Clip("WinEffect"), "loseBackgroundMusic", Build.Clip("LoseMusic"),
                    "loseEffectSound", Build.Clip("LoseEffect"), "autoPlayAtAwake", false);
            }

            /// <summary>The road line follows the player in x at its safe distance; the burner moves that distance.</summary>
            private void RoadLineObject()
            {
                Follower(roadLineObject, playerObject.transform, true, false);
                roadLine = Build.Add<RoadLineController>(roadLineObject, "safeDistance", 7f);
                burner = Build.Add<RoadLineBurner>(roadLineObject);
            }

            /// <summary>The camera follows the player in x; its children are the pet's and clouds' waypoints.</summary>
            private void CameraRig()
            {
                cameraObject.tag = "MainCamera";
                cameraObject.transform.position = new Vector3(5, 3, -10);
                camera = Build.Add<Camera>(cameraObject);
                camera.orthographicSize = 5;
                Follower(cameraObject, playerObject.transform, true, false, new Vector3(5, 0, 0));
                actionCamera = Build.Add<ActionCameraController>(cameraObject, "camera", camera, "roadLine", roadLine,
                    "initialBottomToRoadLine", -2f);
                cameraZoom = Build.Add<CameraZoom>(cameraObject, "targetCamera", camera, "deltaZoomInOrthographicSize", -1f,
                    "deltaZoomInPosition", new Vector3(0, -1, 0), "duration", 0.5f);
                powerupBar = Build.Obj("PowerupBar", cameraObject.transform, -7, 4).transform;
            }

            private ObjectFollowerSimple Follower(GameObject go, Transform target, bool x, bool y, Vector3 correction = default,
                Transform subject = null) =>
                Build.Add<ObjectFollowerSimple>(go, "subjectTransform", subject, "targetTransform", target,
                    "followPositonX", x, "followPositonY", y, "followPositonZ", false, "positionCorrection", correction);

            /// <summary>The dust left at a jump or landing: placed at the player on demand, hidden when its animation ends.</summary>
            private void DustObject()
            {
                var effect = Build.Obj("DustEffect", dustObject.transform);
                effect.SetActive(false);
                var follower = Follower(effect, playerObject.transform, true, true);
                follower.enabled = false;
                var skeleton = Build.Add<SkeletonAnimation>(effect);
                var animation = Build.Add<SpineAnimationController>(effect, "skeletonAnimation", skeleton);
                dust = Build.Add<DustController>(dustObject, "dashObject", effect, "objectFollowerSimple", follower,
                    "animationController", animation);
            }

            private void PlayerObject()
            {
                var p = playerObject.transform;
                mountPoint = Build.Obj("MountPoint", pet.transform, 0, 0.5f).transform;
                weakPoint = Build.Obj("WeakPoint", p, 0, 0.8f).transform;
                greenPower = Trigger(Build.Obj("GreenPower", p, 0, 0.8f), "GreenPower", 2.5f, 2.5f);
                greenPower.SetActive(false);
                defenseCircle = Trigger(Build.Obj("DefenseCircle", p, 0, 0.8f), "GreenPower", 3f, 3f);
                defenseCircle.SetActive(false);
                surroundingFire = Inactive("SurroundingFire", p);
                magicBow = Inactive("MagicBow", p);
                sandShield = Inactive("SandShield", p);
                fireFrom = Build.Add<FiringPositionProvider>(Build.Obj("FireFiringPositions", p), "firingPositions",
                    new[] { Build.Obj("FireFrom0", p, 0, 1.5f).transform, Build.Obj("FireFrom1", p, -0.5f, 1.2f).transform });
                var water = Inactive("WaterFiringPositions", p);
                waterFrom = Build.Add<FiringPositionProvider>(water, "firingPositions",
                    new[] { Build.Obj("WaterFrom0", water.transform, 0.5f, 0.8f).transform });

                playerInformation = Build.Add<PlayerInformation>(playerObject, "greenPowerObject", greenPower);
                playerMover = Build.Add<LinearMover>(playerObject, "velocity", Velocity(6, 0, true, false));
                Build.Add<Gravity>(playerObject, "gravityVector", Velocity(0, -25, false, false));
                Build.Add<SetPlayerInitialSpeed>(playerObject);

                // The model: the character's skeleton, loaded from the setting's prototype.
                var model = Build.Obj("Model", p);
                var skeleton = Build.Add<SkeletonAnimation>(model);
                Build.Add<SkeletonAnimationDataLoader>(model);
                var animation = Build.Add<SpineAnimationController>(model, "skeletonAnimation", skeleton);
                var scarf = Build.Obj("Scarf", model.transform);
                Build.Add<ScarfPositionCorrecter>(scarf);
                Build.Add<ScarfSpawner>(scarf);

                var states = Build.Obj("States", p).transform;
                State<RunStateController>(states, PlayerState.Run, "landingSoundEffects", new[] { Build.Clip("Land0"), Build.Clip("Land1") });
                Jump(states, PlayerState.Jump);
                Jump(states, PlayerState.DoubleJump);
                State<FallStateController>(states, PlayerState.Fall);
                State<DiveStateController>(states, PlayerState.Dive, "diveEffectSound", Build.Clip("Dive"));
                State<FlipStateController>(states, PlayerState.Flip, "flipSoundEffect", Build.Clip("Flip"));
                mount = State<MountStateController>(states, PlayerState.Mount, "petMountingPoint", mountPoint);
                State<StopStateController>(states, PlayerState.Stop);

                // The die controllers sit outside the states' parent; the machine puts them in on death.
                var dieStates = Build.Obj("DieStates", p).transform;
                var fallDie = State<FallDieStateController>(dieStates, PlayerState.Die, "fallingDistanceBeforeGameOver", 5f);
                var particles = Inactive("DieParticles", p);
                Build.Add<ParticleSystem>(particles);
                var fadeDie = State<DieFadeParticleController>(dieStates, PlayerState.Die, "dieParticleSystem", particles,
                    "playerAnimationModule", model, "dieFadeSoundEffect", Build.Clip("DieFade"), "endGameDelayTime", 2f);
                fallDie.enabled = fadeDie.enabled = false;

                stateMachine = Build.Add<PlayerStateMachine>(playerObject, "currentState", PlayerState.Run,
                    "stateControllersParent", states, "animationController", animation, "roadLine", roadLine,
                    "gameController", gameController, "actionCameraController", actionCamera, "dustController", dust,
                    "dieFallStateController", fallDie, "dieFadeStateController", fadeDie);
                collisionHandler = Build.Add<PlayerCollisionHandler>(playerObject);
                distanceTracker = Build.Add<PlayerDistanceTracker>(playerObject, "playerTransform", p, "mileStoneInterval", 500);
                Trigger(Build.Obj("PlayerCollider", p), "Player", 0.8f, 1.6f, 0.8f);
            }

            private T State<T>(Transform parent, PlayerState state, params object[] fields) where T : PlayerStateController
            {
                var go = Build.Obj(typeof(T).Name.Replace("Controller", ""), parent);
                return Build.Set(Build.Add<T>(go, fields), "controlState", state);
            }

            /// <summary>Jump or DoubleJump, with the constant-x mover the state uses when asked to.</summary>
            private void Jump(Transform parent, PlayerState state)
            {
                var go = Build.Obj(state.ToString(), parent);
                var mover = Build.Add<LinearMover>(go, "subjectTransform", playerObject.transform, "velocity", Velocity(6, 0, true, false));
                Build.Add<JumpStateController>(go, "controlState", state, "linearMover", mover, "initialYSpeed", 14f,
                    "useConstantSpeedX", false, "jumpSoundEffect", Build.Clip(state.ToString()));
            }

            private static GameObject Inactive(string name, Transform parent)
            {
                var go = Build.Obj(name, parent);
                go.SetActive(false);
                return go;
            }

            private static GameObject Trigger(GameObject go, string tag, float w, float h, float offsetY = 0)
            {
                go.tag = tag;
                var box = Build.Add<BoxCollider2D>(go);
                box.isTrigger = true;
                box.size = new Vector2(w, h);
                box.offset = new Vector2(0, offsetY);
                return go;
            }

            /// <summary>Areal activation around the camera; the spawner with its reposities (all inactive, the setter keeps one).</summary>
            private void RoadObjects()
            {
                Build.Add<ArealActivationGlobal>(road, "referenceTransform", cameraObject.transform, "offsetLeft", 12f, "offsetRight", 14f);
                var go = Build.Obj("RoadSegmentsSpawner", road.transform);
                spawner = Build.Add<RoadSegmentsSpawner>(go, "playerTransform", playerObject.transform, "roadLineController", roadLine);
                T Reposity<T>(string name, RoadSegmentsSceneGroup group) where T : RoadSegmentsReposity =>
                    Build.Add<T>(Inactive(name, go.transform), "roadSegmentsSceneGroup", group);
                endlessReposity = Reposity<EndlessRoadSegmentsScene>("EndlessReposity", Segments.Endless);
                Build.Add<RoadSegmentRepositySetter>(go,
                    "tutorialReposity", Reposity<StoryRoadSegmentsScene>("TutorialReposity", Segments.Tutorial),
                    "endlessReposity", endlessReposity,
                    "testReposity", Reposity<StoryRoadSegmentsScene>("TestReposity", Segments.Stories[0]),
                    "storyReposities", Enumerable.Range(0, 5).Select(i =>
                        (RoadSegmentsReposity)Reposity<StoryRoadSegmentsScene>("StoryReposity" + i, Segments.Stories[i])).ToArray(),
                    "destroyOthers", true);
            }

            /// <summary>Tutorial, five story/endless, white and sky backgrounds, each two parallax layers of blocks
            /// ordered left to right; they hang on the camera, and the follower scrolls their blocks back.</summary>
            private void BackgroundObjects()
            {
                backgrounds.transform.parent = cameraObject.transform;
                BackgroundController Background(string name)
                {
                    var go = Build.Obj(name, backgrounds.transform);
                    foreach (var (layer, scale) in new[] { ("Far", 0.2f), ("Near", 0.5f) })
                    {
                        var l = Build.Obj(name + layer, go.transform);
                        var blocks = Enumerable.Range(0, 3).Select(i => Build.Obj(name + layer + "Block" + i, l.transform, (i - 1) * 20.48f, 0)).ToArray();
                        Build.Add<BackgroundLayerController>(l, "scrollScale", scale, "blockInterval", 20.48f,
                            "minLeftEndPositionX", -30.72f, "blocks", blocks);
                    }
                    return Build.Add<BackgroundController>(go);
                }
                var follower = Build.Add<BackgroundFollower>(backgrounds, "followingTransform", cameraObject.transform);
                multipleBackgrounds = Build.Add<MultipleBackgroundsController>(backgrounds, "backgroundFollower", follower,
                    "whiteBackground", Background("WhiteBackground"), "skyBackground", Background("SkyBackground"));
                Build.Add<BackgroundInitializer>(backgrounds, "tutorialModeBackground", Background("TutorialBackground"),
                    "endlessModeBackgrounds", Enumerable.Range(0, 5).Select(i => Background("StoryBackground" + i)).ToArray());

                // Clouds pass across the view on the pet's way up and down.
                var c = cameraObject.transform;
                Build.Add<MoveBetween>(cloud);
                cloudController = Build.Add<CloudController>(cloud, "cloudRegion", Build.Obj("CloudRegion", c),
                    "lowerLeft", Build.Obj("CloudLowerLeft", c, -12, -4).transform, "upperLeft", Build.Obj("CloudUpperLeft", c, -12, 4).transform,
                    "lowerRight", Build.Obj("CloudLowerRight", c, 12, -4).transform, "upperRight", Build.Obj("CloudUpperRight", c, 12, 4).transform);
            }

            /// <summary>The pet: its states in order Summon, MoveToBonusScene, InBonusScene, MoveBackToGame, Exit.
            /// Its waypoints hang on the camera; in the bonus it follows the coins dash in y.</summary>
            private void PetObject()
            {
                var p = pet.transform;
                var c = cameraObject.transform;
                var model = Build.Obj("PetModel", p);
                var skeleton = Build.Add<SkeletonAnimation>(model);
                skeleton.skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
                var animation = Build.Add<SpineAnimationController>(model, "skeletonAnimation", skeleton);
                var playerCollider = Trigger(Inactive("PetPlayerCollider", p), "Player", 1.5f, 1.5f).GetComponent<BoxCollider2D>();
                var greenCollider = Trigger(Inactive("PetGreenPowerCollider", p), "GreenPower", 2f, 2f).GetComponent<BoxCollider2D>();
                var states = Build.Obj("PetStates", p).transform;

                var s = Build.Obj("Summon", states);
                var summon3 = Build.Obj("PetSummon3", c, -5, -1).transform;
                Follower(s, summon3, true, true, default, p);
                Build.Add<MoveBetween>(s);
                Build.Add<Scaler>(s);
                summon = Build.Add<SummonStateController>(s, "summonTransform0", Build.Obj("PetSummon0", c, 9, 4).transform,
                    "summonTransform1", Build.Obj("PetSummon1", c, -2, 4.5f).transform,
                    "summonTransform2", Build.Obj("PetSummon2", c, -9, 1).transform, "summonTransform3", summon3,
                    "backgroundMovingTime", 3f, "foregroundMovingTime", 1.5f, "scaleFrom", 0.5f, "scaleTo", 1f);

                var up = Build.Obj("MoveToBonusScene", states);
                Build.Add<LinearMover>(up, "subjectTransform", p, "velocity", Velocity(Speed, 0, true, true));
                Build.Add<MoveToBonusSceneStateController>(up, "coinsDashTransform", coinsDash.transform, "totalMovingTime", 2f,
                    "actionCameraController", actionCamera, "cloudController", cloudController, "multipleBackgroundsController", multipleBackgrounds);

                var bonus = Build.Obj("InBonusScene", states);
                Build.Add<LinearMover>(bonus, "subjectTransform", p, "velocity", Velocity(Speed, 0, true, false));
                Follower(bonus, coinsDash.transform, false, true, default, p);
                var dashing = Build.Add<VertialSplitDashing>(bonus, "referenceCamera", camera, "coinsDashTransform", coinsDash.transform,
                    "maxOffsetY", 3f, "minOffsetY", -3f, "dashingSpeed", 5f);
                var bonusReposity = Build.Add<RandomRoadSegmentsScene>(Build.Obj("BonusReposity", bonus.transform),
                    "roadSegmentsSceneGroup", Segments.Bonus);
                Build.Add<InBonusSceneStateController>(bonus, "actionCameraController", actionCamera, "coinsDashingController", dashing,
                    "roadSegmentsReposity", bonusReposity, "coinsDashTransform", coinsDash.transform, "roadSegmentSpawningOffsetX", 12f,
                    "roadSegmentsSpawner", spawner);

                var down = Build.Obj("MoveBackToGame", states);
                Build.Add<LinearMover>(down, "subjectTransform", p, "velocity", Velocity(Speed, 0, true, true));
                moveBack = Build.Add<MoveBackToGameStateController>(down, "targetPositionY", 2f, "totalMovingTime", 2f,
                    "actionCameraController", actionCamera, "cloudController", cloudController, "multipleBackgroundsController", multipleBackgrounds);

                var exit = Build.Obj("Exit", states);
                Build.Add<MoveTo>(exit, "subjectTransform", p, "endTransform", Build.Obj("PetExit", c, 12, 6).transform);
                Build.Add<Scaler>(exit);
                var exitState = Build.Add<ExitStateController>(exit, "exitTime", 2f, "scaleTo", 0.3f);

                // The coins dash keeps up with the player in x; the dashing moves it in y.
                Follower(coinsDash, playerObject.transform, true, false);

                petMachine = Build.Add<PetStateMachine>(pet, "stateControllers",
                    new PetStateController[] { summon, up.GetComponent<PetStateController>(), bonus.GetComponent<PetStateController>(), moveBack, exitState },
                    "stateHandlingPlayerDead", exitState, "petAnimationController", animation,
                    "playerCollider", playerCollider, "greenPowerCollider", greenCollider);
            }

            /// <summary>One direct child per PowerupKind; the Ability* kinds share the stones' props.</summary>
            private void PowerupObjects()
            {
                powerupManager = Build.Add<PowerupControllersManager>(powerups);
                var fireBullets = BulletPool("FireBulletPool", FireBulletPrefab());
                var waterBullets = BulletPool("WaterBulletPool", WaterBulletPrefab());
                T Controller<T>(PowerupKind kind, params object[] fields) where T : PowerupController
                {
                    var c = Build.Add<T>(Build.Obj(kind.ToString(), powerups.transform), fields);
                    bool ability = kind >= PowerupKind.AbilityWater;
                    Build.Set(c, "powerupKind", kind);
                    Build.Set(c, "preventSkillFilling", ability);
                    return Build.Set(c, "skillFillingProgress", skill);
                }
                Controller<WindStoneController>(PowerupKind.Wind, "cameraZoom", cameraZoom, "activeEffectSound", Build.Clip("Wind"));
                Controller<ThunderStoneController>(PowerupKind.Thunder, "defenseCircle", defenseCircle, "activeEffectSound", Build.Clip("Thunder"));
                Controller<FireStoneController>(PowerupKind.Fire, "fireBulletPool", fireBullets, "firingPositionProvider", fireFrom,
                    "surroundingFire", surroundingFire);
                Controller<WaterStoneController>(PowerupKind.Water, "bulletPool", waterBullets, "magicBow", magicBow,
                    "firingPositionProvider", waterFrom, "activeSoundEffect", Build.Clip("Water"));
                Controller<SandStoneController>(PowerupKind.Sand);
                Controller<WaterStoneController>(PowerupKind.AbilityWater, "bulletPool", waterBullets, "magicBow", magicBow,
                    "firingPositionProvider", waterFrom, "activeSoundEffect", Build.Clip("AbilityWater"));
                Controller<ThunderStoneController>(PowerupKind.AbilityThunder, "defenseCircle", defenseCircle, "activeEffectSound", Build.Clip("AbilityThunder"));
                Controller<WindStoneController>(PowerupKind.AbililtyWind, "cameraZoom", cameraZoom, "activeEffectSound", Build.Clip("AbilityWind"));
            }

            /// <summary>A bullet pool, kept apart from the manager, whose direct children are the controllers.</summary>
            private SimplePool BulletPool(string name, RecyclableObject prototype) =>
                Build.Add<SimplePool>(Build.Obj(name, bulletPools.transform), "initialInstances", 10, "recyclableObjectPrototype", prototype);

            private void MusicObject() => Build.Add<GamePlayBackgroundMusicController>(music);

            /// <summary>Score, coins and distance (refreshed on their events), milestones, ability notice, count-down.</summary>
            private void Hud()
            {
                var go = Build.Obj("HUD", canvas.transform);
                hud = Build.Add<ContentRefresher>(go);
                Build.Add<ScoreDisplay>(Build.Text("HudScore", go.transform, "0").gameObject, "scoreProgress", score);
                Build.Add<CoinsSetter>(Build.Text("HudCoins", go.transform).gameObject, "coinProgress", coins);
                Build.Add<DistanceSetter>(Build.Text("HudDistance", go.transform).gameObject, "distanceProgress", distance);

                var m = Build.Obj("MileStone", go.transform);
                Build.Add<RectTransform>(m);
                var text = Build.Text("MileStoneText", m.transform);
                Build.Add<MileStoneVisibilityController>(m);
                Build.Add<UiMoveBy>(m, "rectTransform", m.GetComponent<RectTransform>());
                mileStone = Build.Add<MileStoneDisplay>(m, "mileStoneText", text, "movingDelta", 100f, "appearTime", 1f, "stayTime", 1f);
            }

            /// <summary>TapUp, TapDown and Powerup tap GameInput; Ability fires the character's ability; Pause.</summary>
            private void Controls()
            {
                var go = controls = Build.Obj("Controls", canvas.transform);
                upItem = TapButton("TapUp", go.transform, gameInput.TriggerTapUpEvent);
                downItem = TapButton("TapDown", go.transform, gameInput.TriggerTapDownEvent);
                Build.Button("Powerup", go.transform, gameInput.TriggerTapPowerupEvent);

                var activator = Build.Add<PowerupActivator>(Build.Obj("AbilityActivator", go.transform), "usePlayerAbilityTime", true, "delayTime", 0f);
                Build.Add<SetPlayerAbilityForActivator>(activator.gameObject);
                abilityItem = TapButton("Ability", go.transform, activator.Activate, skill.Empty);
                var ability = abilityItem.GetComponent<Button>();
                ability.interactable = false;
                var icon = Build.Add<Image>(ability.gameObject);
                var mask = Build.Add<Image>(Build.Obj("AbilityMask", ability.transform));
                Build.Add<CharacterAbilityIconSetter>(ability.gameObject, "abilityIcon", icon, "abilityMask", mask);
                Build.Add<AbilityMask>(ability.gameObject, "maskImage", mask, "skillFillingProgress", skill);
                abilityLock = Build.Obj("AbilityLock", go.transform);

                // The ability notice: the button turns interactable when the skill bar is full.
                var ready = Build.Text("AbilityReady", go.transform, "Ability ready").gameObject;
                ready.SetActive(false);
                var notifier = Build.Add<AbilityNotifier>(Build.Obj("AbilityNotifier", go.transform), "skillFilling", skill);
                Build.Listen(notifier, "fullEvent", () => ability.interactable = true, () => ready.SetActive(true));
                Build.Listen(notifier, "emptyEvent", () => ability.interactable = false, () => ready.SetActive(false));

                pauseButton = UiButton("Pause", go.transform, analytics, gameController.PauseGame);
            }

            /// <summary>A tap button that the tutorial can hide and highlight: its EventTrigger's first entry
            /// receives the tap.</summary>
            private static TutorialInputItem TapButton(string name, Transform parent, params UnityAction[] onClick)
            {
                var button = Build.Button(name, parent, onClick);
                var trigger = Build.Add<EventTrigger>(button.gameObject);
                var entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
                trigger.triggers.Add(entry);
                var highlight = Inactive(name + "Highlight", button.transform);
                return Build.Add<TutorialInputItem>(button.gameObject, "onHighlightingGameObject", highlight, "eventTrigger", trigger);
            }

            /// <summary>Shown on pause: Resume counts down, then resumes; Restart; Menu.</summary>
            private void PausePanelObject()
            {
                pausePanel = Inactive("PausePanel", canvas.transform);
                Build.Text("Paused", pausePanel.transform, "Paused");
                var countDownText = Build.Text("CountDown", canvas.transform);
                countDownText.gameObject.SetActive(false);
                var countDown = Build.Add<CountDownDisplay>(Build.Obj("CountDownDisplay", canvas.transform),
                    "startFrom", 3, "timeInterval", 1f, "displayText", countDownText);
                Build.Listen(countDown, "finishCountingEvent", gameController.ResumeGame);
                UiButton("Resume", pausePanel.transform, analytics, () => pausePanel.SetActive(false),
                    () => countDownText.gameObject.SetActive(true), countDown.StartCounting);
                UiButton("Restart", pausePanel.transform, analytics, gameController.RestartGame);
                UiButton("Menu", pausePanel.transform, analytics, gameController.GoToMainMenu);
                Build.Listen(gameController, "pauseGameEvent", () => pausePanel.SetActive(true));
                Build.Listen(gameController, "resumeGameEvent", () => pausePanel.SetActive(false), () => countDownText.gameObject.SetActive(false));
            }

            /// <summary>Inactive until EndGameEvent, then it covers the play controls; its ContentSetters fill it
            /// when it is enabled.</summary>
            private void GameOverPanelObject()
            {
                gameOverPanel = Inactive("GameOverPanel", canvas.transform);
                var t = gameOverPanel.transform;
                Build.Text("GameOver", t, "Game over");
                var scoreText = Build.Text("Score", t).gameObject;
                Build.Add<NumberTextAnimator>(scoreText, "duration", 1f);
                Build.Add<ScoreSetter>(scoreText, "scoreProgress", score);
                var bonusText = Build.Text("Bonus", t).gameObject;
                Build.Add<NumberTextAnimator>(bonusText, "to", 0, "duration", 1f);
                Build.Add<BonusScoreSetter>(bonusText, "scoreProgress", score);
                Build.Add<CoinsSetter>(Build.Text("Coins", t).gameObject, "coinProgress", coins);
                Build.Add<DistanceSetter>(Build.Text("Distance", t).gameObject, "distanceProgress", distance);
                var badge = Build.Obj("HighScoreBadge", t);
                var newHighScore = Build.Text("NewHighScore", badge.transform, "New high score!").gameObject;
                Build.Add<HighScoreBadgeSetter>(badge, "scoreProgress", score, "animator", Build.Add<Animator>(badge),
                    "highScoreBadgeObject", newHighScore);
                var result = Build.Obj("Result", t);
                Build.Add<Image>(result);
                Build.Add<ResultSpriteSetter>(result, "victorySprite", Build.Sprite("Victory"), "defeatSprite", Build.Sprite("Defeat"),
                    "endlessModeSprite", Build.Sprite("EndlessResult"), "tutorialSprite", Build.Sprite("TutorialResult"),
                    "testModeSprite", Build.Sprite("TestResult"));
                Build.Add<CurrentCharacterAvatarSetter>(Build.Obj("Avatar", t));
                UiButton("Restart", t, analytics, gameController.RestartGame);
                UiButton("Menu", t, analytics, gameController.GoToMainMenu);
            }

            /// <summary>TutorialGlobal (it removes itself outside the tutorial) over its text, fog and the tap buttons.</summary>
            private void TutorialUi()
            {
                var ui = Build.Obj("TutorialUI", canvas.transform).transform;
                var background = Build.Obj("TutorialTextBackground", ui);
                Build.Add<Image>(background);
                var text = Build.Text("TutorialText", ui);
                text.gameObject.SetActive(false);
                var fog = Build.Add<Image>(Build.Obj("TutorialFog", ui));
                fog.enabled = false;
                Build.Add<TutorialGlobal>(tutorial, "tutorialText", text, "tutorialTextBackground", background,
                    "abilityButton", abilityItem, "abilityLock", abilityLock, "upButton", upItem, "downButton", downItem,
                    "tutorialFog", fog, "pauseButton", pauseButton);
            }

            /// <summary>The UnityEvent wiring that crosses the groups.</summary>
            private void Wire()
            {
                Build.Add<InteractiveItemGlobalInitializer>(initializer, "playerTransform", playerObject.transform,
                    "playerWeakPoint", weakPoint, "powerUpBar", powerupBar, "roadLineTransform", roadLineObject.transform,
                    "playerInformation", playerInformation, "playerCollisionHandler", collisionHandler, "playerLinearMover", playerMover,
                    "petStateMachine", petMachine, "powerupControllersManager", powerupManager, "skillFillingProgress", skill,
                    "scoreProgress", score);

                Build.Listen(gameInput, "tapUpEvent", stateMachine.OnTappedUpButton);
                Build.Listen(gameInput, "tapDownEvent", stateMachine.OnTappedDownButton);
                Build.Listen(gameInput, "tapPowerUp", stateMachine.OnTappedPowerupButton);

                Build.Listen(collisionHandler, "HitDeadlyObstacleEvent", p => stateMachine.OnHitDeadlyObstacle());
                Build.Listen(collisionHandler, "HitSemiDeadlyObstacleEvent", p => burner.OnPlayerHitSemiDeadlyObstacle());
                Build.Listen(collisionHandler, "HitCoinEvent", coins.OnHitCoin, score.OnHitCoin, skill.OnHitCoin, p => hud.Refresh());
                Build.Listen(distanceTracker, "distanceUpdateEvent", distance.OnUpdateDistance, score.OnUpdateDistance, p => hud.Refresh());
                Build.Listen(distanceTracker, "mileStoneEvent", mileStone.OnMileStone);

                Build.Listen(playerInformation, "playerDeadEvent", petMachine.OnPlayerDead);
                Build.Listen(playerInformation, "oneTimeImmotalityActiveEvent", () => sandShield.SetActive(true));
                Build.Listen(playerInformation, "oneTimeImmotalityDeactiveEvent", () => sandShield.SetActive(false));
                Build.Listen(summon, "finishSummonEvent", stateMachine.OnFinishSummonPet);
                Build.Listen(mount, "playerMountedEvent", summon.OnPlayerMounted);
                Build.Listen(moveBack, "backToGameEvent", mount.OnFinishBonusScene);

                // The endless reposity is destroyed in the other modes: the engine skips a destroyed target.
                Build.Listen(gameController, "EndGameEvent", () => gameOverPanel.SetActive(true), () => controls.SetActive(false),
                    gameOverSound.PlaySound, endlessReposity.OnEndGame, submitHighScore.OnSubmitHighScore);
            }
        }

    }
}
