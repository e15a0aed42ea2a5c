/*
 * Loads road-segment scenes additively, one request at a time, polling the current load from
 * Update. When a load completes, a coroutine finds that scene's RoadSegmentsSceneHandler by name,
 * unparents its segments, moves them into the loader's own scene, passes them to the request's
 * callback and then unloads the loaded scene. TryRetrievingRoadSegmentScene runs the same steps in
 * one call for a scene that is already loaded. currentRequest, sceneLoadingOperation and
 * finishingCurrentRequestFlag together ensure that only one load is in flight and that its
 * finishing coroutine starts once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GALDETRO.GamePlay.RoadLine.RoadSegmentsScene {
    [DisallowMultipleComponent]
    public class RoadSegmentSceneLoader : MonoBehaviour {
        /// <summary>
        /// Holds the most recently awakened loader; Awake overwrites it, and OnDestroy clears it
        /// only while it still points at the instance being destroyed.
        /// </summary>
        private static RoadSegmentSceneLoader current;
        public static RoadSegmentSceneLoader Current { get => current; private set => current = value; }
            
        
        private RoadSegmentsSceneLoadingRequest currentRequest;

        private AsyncOperation sceneLoadingOperation;
        /// <summary>
        /// Stays true for the several frames FinishCurrentRequest spans, because isDone stays true
        /// and Update would otherwise start a second coroutine each frame.
        /// </summary>
        private bool finishingCurrentRequestFlag;

        /// <summary>
        /// FIFO queue: requests are appended at the end and taken from index 0.
        /// </summary>
        private List<RoadSegmentsSceneLoadingRequest> loadingRequests = new List<RoadSegmentsSceneLoadingRequest>();

        private void Awake() {
            current = this;
        }

        public void OnDestroy() {
            // Comparing against this keeps a newer loader registered when an older one is
            // destroyed after it.
            if (current == this) {
                current = null;
            }
        }


        /// <summary>
        /// Only enqueues the request; loading starts on a later Update once no other load is in
        /// progress.
        /// </summary>
        public void StartLoadingRoadSegmentsScene(string sceneName, Action<RoadSegmentsSceneLoadingResult> finishCallback) {
            loadingRequests.Add(new RoadSegmentsSceneLoadingRequest(sceneName, finishCallback));
        }


        /// <summary>
        /// Returns false without side effects when no handler is registered under the name derived
        /// from sceneName.
        /// </summary>
        public bool TryRetrievingRoadSegmentScene(string sceneName, Action<RoadSegmentsSceneLoadingResult> finishCallback) {
            RoadSegmentsSceneHandler handler = FindRoadSegmentScene(sceneName);
            if (handler != null) {
                if (finishCallback != null) {
                    // Segments are unparented first because MoveGameObjectToScene moves only root
                    // GameObjects.
                    FreeRoagSegmentsFromRoadSegmentsSceneHandler(handler);
                    MoveRoadSegmentsToSameSceneWithTheLoader(handler);
                    InvokeRequestFinishCallback(sceneName, handler, finishCallback);
                }
                // The scene is unloaded even with a null callback; in that case the segments were
                // never moved out, so they are unloaded with it.
                SceneManager.UnloadScene(handler.gameObject.scene.buildIndex);
                return true;
            }

            return false;
        }


        /// <summary>
        /// When idle, starts the next queued load; when the load is done, starts finishing it
        /// unless that has already begun.
        /// </summary>
        private void Update() {
            if (sceneLoadingOperation == null) {
                ProcessNextLoadingRequest();
            } else if (sceneLoadingOperation.isDone) {
                if (finishingCurrentRequestFlag == false) {
                    StartCoroutine(FinishCurrentRequest());
                }
            }
        }


        private void ProcessNextLoadingRequest() {
            if (loadingRequests.Count == 0) {
                return;
            }

            PickFirstRequest();
            StartLoadingCurrentRequest();
        }

        private IEnumerator FinishCurrentRequest() {
            finishingCurrentRequestFlag = true;

            // The loaded scene must contain a GameObject named RoadSegmentsSceneHandler.NamePrefix
            // + scene name carrying the handler, otherwise this throws.
            RoadSegmentsSceneHandler handler = FindRoadSegmentScene(currentRequest.SceneName);
            if (handler == null) {
                throw new Exception("Can not find RoadSegmentsSceneHandler after loading scene");
            }

            if (currentRequest.FinishCallback != null) {
                // Each yield defers the next step by one frame, spreading unparenting, moving and
                // the callback over separate frames.
                yield return null;
                FreeRoagSegmentsFromRoadSegmentsSceneHandler(handler);
                yield return null;
                MoveRoadSegmentsToSameSceneWithTheLoader(handler);
                yield return null;
                InvokeRequestFinishCallback(currentRequest.SceneName, handler, currentRequest.FinishCallback);
            }

            yield return null;
            SceneManager.UnloadScene(handler.gameObject.scene.buildIndex);
            yield return null;
            currentRequest = null;
            // Resetting the operation lets the next Update pick the following queued request.
            sceneLoadingOperation = null;
            finishingCurrentRequestFlag = false;
        }


        private void InvokeRequestFinishCallback(string sceneName, RoadSegmentsSceneHandler roadSegmentsSceneHandler,
                Action<RoadSegmentsSceneLoadingResult> finishCallback) {
            // ToArray copies the handler's list, so the result keeps its contents even if that
            // list changes later.
            RoadSegmentsSceneLoadingResult result = new RoadSegmentsSceneLoadingResult(sceneName, roadSegmentsSceneHandler.RoadSegments.ToArray());
            finishCallback.Invoke(result);
        }

        private RoadSegmentsSceneHandler FindRoadSegmentScene(string sceneName) {
            return RoadSegmentsSceneHandler.FindBySceneName(sceneName);
        }

        private void FreeRoagSegmentsFromRoadSegmentsSceneHandler(RoadSegmentsSceneHandler handler) {
            foreach (RoadSegment roadSegment in handler.RoadSegments) {
                roadSegment.transform.parent = null;
            }
        }

        private void MoveRoadSegmentsToSameSceneWithTheLoader(RoadSegmentsSceneHandler handler) {
            var scene = gameObject.scene;
            foreach (RoadSegment roadSegment in handler.RoadSegments) {
                SceneManager.MoveGameObjectToScene(roadSegment.gameObject, scene);
            }
        }

        /// <summary>
        /// Remove first request from the queue and place it on currentRequest field
        /// </summary>
        private void PickFirstRequest() {
            currentRequest = loadingRequests[0];
            loadingRequests.RemoveAt(0);
        }
        /// <summary>
        /// Start loading the created request as an additive Scene
        /// </summary>
        private void StartLoadingCurrentRequest() {
            sceneLoadingOperation = SceneManager.LoadSceneAsync(currentRequest.SceneName, LoadSceneMode.Additive);
            // With activation allowed, the scene activates when loading completes, which lets
            // isDone become true.
            sceneLoadingOperation.allowSceneActivation = true;
        }
    }
}
