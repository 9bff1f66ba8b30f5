/*
 * Lifts chosen objects above a guide overlay and later puts them back. For 3D objects it sets a
 * layer on the whole hierarchy. For UI it gives the object its own override-sorting Canvas and a
 * GraphicRaycaster. It writes into the GuideSelectObject whether those components already existed
 * and their old sorting, and the Reset methods need those values to undo the change. It also adds
 * a GuideUIObjectSetCanvasLayer that keeps the raised order applied. ResetUIObjectLayer removes
 * only what was added and restores the saved sorting. It does this in a coroutine when this
 * component's GameObject is active, and at once otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChangeGameObjectShowlayer : MonoBehaviour {

	private static int UIGuideOrder = 3;
	
	/// <summary>
	/// Recurses depth-first, so every descendant gets the same layer, not just the direct children.
	/// </summary>
	public static void Set3DObjectLayer(GameObject selectGameObject, int layer)
	{
		selectGameObject.layer = layer;
		for (int i = 0; i < selectGameObject.transform.childCount; i++) {
			Set3DObjectLayer(selectGameObject.transform.GetChild(i).gameObject, layer);
		}
	}
	
	/// <summary>
	/// Components that were added here are not recorded, so their flags in selectObject stay false
	/// and a later reset destroys them. For example, newSortingOrder 5 gives the canvas order 6,
	/// and in step 10 of guide type 0 it gives a Spine renderer order 7.
	/// </summary>
	public static void SetUIObjectLayer(GameObject selectUIObject, int layer, GuideSelectObject selectObject, int newSortingOrder)
	{
		Canvas canvas = selectUIObject.GetComponent<Canvas>();
		if (canvas == null) {
			canvas = selectUIObject.AddComponent<Canvas>();
		} else {
			// These values are saved only when a Canvas already existed, so the reset can give it
			// back its own overrideSorting and sortingOrder.
			selectObject.guideUIHasCanvas = true;
			selectObject.guideUICanvasOverrideSorting = canvas.overrideSorting;
			selectObject.guideUICanvasSortingOrder = canvas.sortingOrder;
		}
		
		GraphicRaycaster rayCaster = selectUIObject.GetComponent<GraphicRaycaster>();
		if (rayCaster == null) {
			selectUIObject.AddComponent<GraphicRaycaster>();
		} else {
			selectObject.guideUIHasGraphRaycaster = true;
		}

		GuideUIObjectSetCanvasLayer guideSetting = selectUIObject.GetComponent<GuideUIObjectSetCanvasLayer>();
		if (guideSetting == null) {
			guideSetting = selectUIObject.AddComponent<GuideUIObjectSetCanvasLayer>();
		}
		// The helper reapplies these values every frame in its Update, so other code that changes
		// the canvas is overridden while the guide runs.
		guideSetting.SetGuideUICanvasStatue(true, newSortingOrder + 1);
		
		canvas.overrideSorting = true;
		canvas.sortingOrder = newSortingOrder + 1;



		// Deactivating and reactivating a Button runs OnDisable and OnEnable on the object's
		// components.
		if(selectUIObject.GetComponent<Button>()!=null){
			selectUIObject.SetActive(false);
			selectUIObject.SetActive(true);
		}

		// Only for guide type 0, step 10. The Spine renderer on the panel's _treass gets one order
		// above the raised canvas, so it draws over it.
		if (selectObject.guideType == 0 && selectObject.guideStep == 10) {
			CharacterListCharacterPanel charPanel = selectUIObject.GetComponent<CharacterListCharacterPanel> ();
			if (charPanel != null) {
				SkeletonAnimation ani = charPanel._treass.GetComponent<SkeletonAnimation> ();
				if (ani != null) {
					ani.renderer.sortingOrder = newSortingOrder + 2;
				}
			}
		}

		// GetComponentInParent also checks the object itself, so a UIMove on the selected object
		// is disabled too.
		UIMove uiMove = selectUIObject.GetComponentInParent<UIMove>();
		if(uiMove != null){
			uiMove.enabled = false;
		}
	}

	 // 目标显示层级 
	
    public static GameObject SetObjectCameraChange(GameObject uiObject) {
        // Returns null without changing the layer when the prefab is not found under Resources.
        GameObject cameraObject = Resources.Load("Prefabs/Guide/Guide_TriggerGuide__Camera") as GameObject;
        if (cameraObject == null) {
            return null;
        }
        GameObject p = Instantiate(cameraObject) as GameObject;
        // The UI object takes the layer of the new camera instance; the caller owns the returned
        // instance.
        uiObject.layer = p.layer;
        return p; 
    }



    public static void ResetObjectCameraChange(GameObject uiObject)
    {
        // Layer 0 is Unity's Default layer, whatever layer the object had before.
        uiObject.layer = 0;
    }

    /// <summary>
    /// Starts with the object's own Transform, so its own Canvas wins; returns null when no
    /// ancestor up to the root has one.
    /// </summary>
    public static Canvas GetObjectParentWithCanvas(GameObject uiObject)
    {
        Transform uiTransform = uiObject.GetComponent<Transform>();
        while (uiTransform != null) {
            Canvas canvas = uiTransform.GetComponent<Canvas>();
            if (canvas != null) {
                return canvas;
            }

            if (uiTransform.parent == null) { 
                break;
            } else {
                uiTransform = uiTransform.parent;
            }
        }
        return null;
    }

	
    /// <summary>
    /// A coroutine cannot start on an inactive GameObject, so the immediate version is used in that
    /// case.
    /// </summary>
    public void ResetUIObjectLayer(GameObject selectUIObject, bool guideUIHasCanvas_, bool guideUICanvasOverrideSorting_, int guideUICanvasSortingOrder, bool guideUIHasGraphRaycaster_) {
        if (gameObject.activeSelf) {
            StartCoroutine(ResetUIObjectLayerInEnumerator(selectUIObject, guideUIHasCanvas_, guideUICanvasOverrideSorting_, guideUICanvasSortingOrder, guideUIHasGraphRaycaster_));
        } else {
            ResetUIObjectLayerNormal(selectUIObject, guideUIHasCanvas_, guideUICanvasOverrideSorting_, guideUICanvasSortingOrder, guideUIHasGraphRaycaster_);
        }
    }
    public IEnumerator ResetUIObjectLayerInEnumerator(GameObject selectUIObject, bool guideUIHasCanvas_, bool guideUICanvasOverrideSorting_, int guideUICanvasSortingOrder, bool guideUIHasGraphRaycaster_)
    {
        GraphicRaycaster rayCaster = selectUIObject.GetComponent<GraphicRaycaster>();
        if (!guideUIHasGraphRaycaster_) {
            if (rayCaster != null) {
                Destroy(rayCaster);
            }
        } else {
            if (rayCaster == null) {
                 selectUIObject.AddComponent<GraphicRaycaster>();
            }
        }

		GuideUIObjectSetCanvasLayer guideCanvasSetting = selectUIObject.GetComponent<GuideUIObjectSetCanvasLayer>();
		if (guideCanvasSetting != null) {
			Destroy(guideCanvasSetting);
		}

        // If the object had no Canvas before, the added one is destroyed; otherwise its saved
        // overrideSorting and sortingOrder are written back.
        Canvas canvas = selectUIObject.GetComponent<Canvas>();
        if (!guideUIHasCanvas_) {
            if (canvas != null) {
                Destroy(canvas);
            }
        } else {
            if (canvas == null) {
                 canvas = selectUIObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = guideUICanvasOverrideSorting_;
            canvas.sortingOrder = guideUICanvasSortingOrder;
        }

		if (selectUIObject != null) {
		    if (selectUIObject.GetComponent<Button>() != null) {
		        selectUIObject.SetActive(false);
		        // The button stays inactive until the end of this frame. The null check after it
		        // covers the object being destroyed during the wait.
		        yield return new WaitForEndOfFrame();
		        if (selectUIObject != null) {
		            selectUIObject.SetActive(true);
		        }
		    } else {
		        // Objects that are not buttons are simply made sure to be active.
		        selectUIObject.SetActive(true);
		    }
		}
		if (selectUIObject != null) {
	        CharacterListCharacterPanel chPanel = selectUIObject.GetComponent<CharacterListCharacterPanel>();
			if (chPanel != null) {
				SkeletonAnimation ani = chPanel._treass.GetComponent<SkeletonAnimation> ();
				if (ani != null) {
					// The Spine renderer is set to order 0, not to a saved value.
					ani.renderer.sortingOrder = 0;
				}
			}
		}
    }

    // 非协程还原
    public void ResetUIObjectLayerNormal(GameObject selectUIObject, bool guideUIHasCanvas_, bool guideUICanvasOverrideSorting_, int guideUICanvasSortingOrder, bool guideUIHasGraphRaycaster_)
    {
        GuideUIObjectSetCanvasLayer guideCanvasSetting = selectUIObject.GetComponent<GuideUIObjectSetCanvasLayer>();
        if (guideCanvasSetting != null) {
            Destroy(guideCanvasSetting);
        }

        GraphicRaycaster rayCaster = selectUIObject.GetComponent<GraphicRaycaster>();
        if (!guideUIHasGraphRaycaster_) {
            if (rayCaster != null) {
                Destroy(rayCaster);
            }
        } else {
            if (rayCaster == null) {
                 selectUIObject.AddComponent<GraphicRaycaster>();
            }
        }

        
        Canvas canvas = selectUIObject.GetComponent<Canvas>();
        if (!guideUIHasCanvas_) {
            if (canvas != null) {
                Destroy(canvas);
            }
        } else {
            if (canvas == null) {
                 canvas = selectUIObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = guideUICanvasOverrideSorting_;
            canvas.sortingOrder = guideUICanvasSortingOrder;
        }

		if (selectUIObject != null) {
		    if (selectUIObject.GetComponent<Button>() != null) {
		        selectUIObject.SetActive(false);
		        selectUIObject.SetActive(true);
		    } 
			// Reached for every non-null object, so buttons are set active a second time here.
			selectUIObject.SetActive(true);
		}
		

		CharacterListCharacterPanel charPanel = selectUIObject.GetComponent<CharacterListCharacterPanel>();
		if (charPanel != null) {
			SkeletonAnimation ani = charPanel._treass.GetComponent<SkeletonAnimation> ();
			if (ani != null) {
				ani.renderer.sortingOrder = 0;
			}
		}
    }

}
