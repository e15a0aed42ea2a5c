// "Scenes/Intro", the first scene: the comics with Next and Skip, the scene loader to the main menu
// and the launcher for the tutorial. IntroComicsController holds no page count: the pages live in
// the comics' animator controller (an asset), whose "NextPage" trigger turns a page and whose end
// state, reached by "NextPage" on the last page, has the animation event that calls
// SaveShowedIntroAndMoveToNextScene. ComicsAnimatorController below plays that asset's part.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace GALDETRO.Host
{
    public static partial class Scenes
    {
        private const int ComicsPages = 4;

        private static void BuildIntro(Scene scene)
        {
            var analytics = Analytics("Intro", startTracking: true);
            var sceneLoader = SceneLoader(Build.Obj("SceneLoader"));
            var launcher = Launcher();

            var comics = Build.Obj("IntroComics");
            var animator = Build.Add<Animator>(comics);
            var controller = Build.Add<IntroComicsController>(comics, "sceneLoader", sceneLoader, "gamePlayLauncher", launcher,
                "comicsBackgroundMusic", Build.Clip("IntroComicsMusic"), "animator", animator);
            var pages = new List<GameObject>();
            for (int i = 1; i <= ComicsPages; i++)
            {
                var page = Build.Text("ComicsPage", comics.transform, "Comics page " + i + "/" + ComicsPages).gameObject;
                page.SetActive(i == 1);
                pages.Add(page);
            }
            var pagesController = Build.Add<ComicsAnimatorController>(comics, "animator", animator, "pages", pages);
            pagesController.endEvent.AddPersistentListener(controller.SaveShowedIntroAndMoveToNextScene);

            UiButton("Next", comics.transform, analytics, controller.OnClickNext);
            Build.Set(controller, "skipButton", UiButton("Skip", comics.transform, analytics, controller.OnClickSkip).gameObject);
        }
    }

    /// <summary>Stands in for the comics' animator controller asset (not for engine code): each
    /// "NextPage" trigger shows the next page; on the last page it enters the end state, whose
    /// animation event is endEvent.</summary>
    public class ComicsAnimatorController : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private List<GameObject> pages = new List<GameObject>();
        public UnityEvent endEvent = new UnityEvent();
        private int page;

        private void Update()
        {
            if (page >= pages.Count || !animator.ConsumeTrigger("NextPage"))
                return;
            pages[page].SetActive(false);
            page++;
            if (page < pages.Count)
                pages[page].SetActive(true);
            else
                endEvent.Invoke();
        }
    }
}
