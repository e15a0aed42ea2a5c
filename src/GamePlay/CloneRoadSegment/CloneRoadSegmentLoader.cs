/*
 * Keeps a single live loader that stores template road segments per scene name and hands out
 * copies of them. Copies are made either at once with Instantiate, or through a queue. When no
 * request is active, Update takes the first queued request and clones its templates one at a time
 * through CloneAsyncGlobal, each finished job starting the next. After the last job it waits a
 * frame, passes the copies to the request's callback, waits another frame and removes the request.
 * Cancelling clears the queue and the active request; jobs and callbacks of a cancelled request
 * are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GALDETRO.CloneAsync;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.GamePlay.CloneRoadSegment
{
    public class CloneRoadSegmentLoader : MonoBehaviour
    {
        /// <summary>
        /// Holds the first loader to wake up; any later loader destroys its own object in Awake.
        /// </summary>
        private static CloneRoadSegmentLoader current = null;
        public static CloneRoadSegmentLoader Current
        {
            get
            {
                return current;
            }
            private set
            {
                current = value;
            }
        }


        /// <summary>
        /// Template segments keyed by scene name. Adding the same name again replaces the array.
        /// </summary>
        private Dictionary<string, RoadSegment[]> roadsegmentsDictionary = new Dictionary<string, RoadSegment[]>();

        /// <summary>
        /// Pending requests in arrival order. The active request stays at index 0 until
        /// FinishCurrentRequest removes it.
        /// </summary>
        private List<CloneRoadSegmentRequest> cloneRoadSegmentRequests = new List<CloneRoadSegmentRequest>();

        /// <summary>
        /// Null when nothing is being processed; Update starts a new request only then.
        /// </summary>
        private CloneRoadSegmentRequest currentCloneRequest = null;
        private RoadSegment[] currentOriginalRoadSegments;
        /// <summary>
        /// Index of the template being cloned, which also equals the number of templates finished
        /// so far.
        /// </summary>
        private int currentClonningRoadSegmentId;
        private List<RoadSegment> currentClonnedRoadSegments = new List<RoadSegment>();

        public int NumberOfRoadSegmentsSceneInDictionary
        {
            get
            {
                return roadsegmentsDictionary.Keys.Count;
            }
        }

        private void Awake()
        {
            if (current == null)
            {
                Current = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        private void OnDestroy()
        {
            if (Current == this)
            {
                Current = null;
            }
        }
        public void KeepThisInstanceAndRoadSegments()
        {
            // The object is detached from its parent first, because DontDestroyOnLoad works only
            // on root objects.
            transform.parent = null;
            DontDestroyOnLoad(gameObject);

            foreach(var item in roadsegmentsDictionary.Values)
            {
                foreach (var rs in item)
                {
                    DontDestroyOnLoad(rs.gameObject);
                }
            }
        }
        public void DestroyThisInstanceAndRoadSegments()
        {
            foreach (var item in roadsegmentsDictionary.Values)
            {
                foreach (var rs in item)
                {
                    Destroy(rs.gameObject);
                }
            }

            Destroy(gameObject);
        }

        public void CancelAllCurrentRequests()
        {
            currentCloneRequest = null;
            cloneRoadSegmentRequests.Clear();
        }
        public void AddToDictionary(string sceneName, RoadSegment[] roadSegments)
        {
            if (roadsegmentsDictionary.ContainsKey(sceneName))
            {
                roadsegmentsDictionary[sceneName] = roadSegments;
            }
            else
            {
                roadsegmentsDictionary.Add(sceneName, roadSegments);
            }
        }
        public void AddClonningRoadSegmentsSceneRequest(string sceneName, System.Action<RoadSegment[]> finishCallback)
        {
            // An unknown scene name fails here, when the request is queued, rather than later in
            // Update.
            if(!roadsegmentsDictionary.ContainsKey(sceneName))
            {
                throw new System.Exception("CloneRoadSegmentLoader.AddClonningRoadSegmentsSceneRequest: sceneName not found in dictionary");
            }

            CloneRoadSegmentRequest newRequest = new CloneRoadSegmentRequest()
            {
                sceneName = sceneName,
                finishCallback = finishCallback
            };

            cloneRoadSegmentRequests.Add(newRequest);
        }
        public RoadSegment[] CloneRoadSegmentsSceneImmediately(string sceneName)
        {
            if (!roadsegmentsDictionary.ContainsKey(sceneName))
            {
                throw new System.Exception("CloneRoadSegmentLoader.CloneRoadSegmentsSceneImmediately: sceneName not found in dictionary");
            }

            var originalRSs = roadsegmentsDictionary[sceneName];
            List<RoadSegment> result = new List<RoadSegment>();
            for (int i = 0; i < originalRSs.Length; i++)
            {
                // Instantiate is synchronous, so all copies exist on return and are in template
                // order.
                result.Add(Instantiate(originalRSs[i]));
            }
            return result.ToArray();
        }

        private void Update()
        {
            if (currentCloneRequest == null && cloneRoadSegmentRequests.Count > 0)
            {
                currentCloneRequest = cloneRoadSegmentRequests[0];
                StartProcessingCurrentRequest();
            }
        }

        private void StartProcessingCurrentRequest()
        {
            currentClonnedRoadSegments.Clear();
            currentClonningRoadSegmentId = 0;
            currentOriginalRoadSegments = roadsegmentsDictionary[currentCloneRequest.sceneName];
            StartClonningRoadSegment(currentOriginalRoadSegments[0]);
        }
        private void StartClonningRoadSegment(RoadSegment roadSegment)
        {
            // A job finishing after its request was cancelled is not counted
            CloneRoadSegmentRequest request = currentCloneRequest;
            CloneAsyncGlobal.Current.AddCloneJob(roadSegment, cloneJob => { if (request == currentCloneRequest) OnFinishingClonningRoadSegment(cloneJob); });
        }
        private void OnFinishingClonningRoadSegment(CloneJob cloneJob)
        {
            // Copies arrive in template order, because each job starts only after the previous one
            // has finished.
            currentClonnedRoadSegments.Add(cloneJob.targetRoadSegment);
            currentClonningRoadSegmentId++;

            if(currentClonningRoadSegmentId >= currentOriginalRoadSegments.Length)
            {
                // The callback is deferred to a coroutine, so it runs a frame later and outside
                // the clone job's own callback.
                StartCoroutine(FinishCurrentRequest());
            }
            else
            {
                StartClonningRoadSegment(currentOriginalRoadSegments[currentClonningRoadSegmentId]);
            }
        }
        private IEnumerator FinishCurrentRequest()
        {
            // Keeps a reference to the request so that a cancellation, or a new request during the
            // wait, can be detected by comparison.
            CloneRoadSegmentRequest request = currentCloneRequest;
            yield return null;

            if(request == currentCloneRequest && request.finishCallback != null)
            {
                currentCloneRequest.finishCallback(currentClonnedRoadSegments.ToArray());
            }

            // One more frame passes before the request is cleared, which delays the next queued
            // request by that frame.
            yield return null;

            // Removal by reference does nothing if a cancellation already cleared the queue. The
            // active request is reset only if it is still this one, so a newer request is not
            // dropped.
            cloneRoadSegmentRequests.Remove(request);
            if (request == currentCloneRequest)
                currentCloneRequest = null;
        }
    }

    /// <summary>
    /// A queued clone request: the scene name whose templates are copied, and an optional callback
    /// that receives the copies.
    /// </summary>
    public class CloneRoadSegmentRequest
    {
        public string sceneName;
        public System.Action<RoadSegment[]> finishCallback;
    }
}
