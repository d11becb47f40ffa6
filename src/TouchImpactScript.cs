/*
 * On each left mouse press, spawns an impact sprite at the pointer's world position, with z set to
 * -1. The sprite is parented to the camera, pops in and fades out over one second, then is
 * destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class TouchImpactScript : MonoBehaviour
{
	public GameObject impact;
	public Camera mainCamera;

	void Start() {
		if ( !mainCamera ) {
			mainCamera = Camera.main;
		}
	}

	void MakeImpact( Vector3 impactPosition, float duration ) {
		GameObject newEffect = Instantiate( impact );
		SpriteRenderer spriteRenderer = newEffect.GetComponent<SpriteRenderer>();
		Transform renderTransform = newEffect.transform;
		renderTransform.parent = mainCamera.transform;
		renderTransform.position = new Vector3( impactPosition.x, impactPosition.y, -1 );

		// The scale tween is inserted at 0 so it runs alongside both fades. Alpha rises from 0
		// over the first half with a bounce and falls back to 0 over the second half, while scale
		// grows from 0.5 to its prefab size.
		DOTween.Sequence()
			.Append( spriteRenderer.DOFade( 0, duration * 0.5f ).SetEase( Ease.OutBounce ).From() )
			.Append( spriteRenderer.DOFade( 0, duration * 0.5f ).SetEase( Ease.OutExpo ) )
			.Insert( 0, renderTransform.DOScale( 0.5f, duration ).From().SetEase( Ease.OutCubic ) )
			.OnComplete( () => Destroy( newEffect ) );
	}

	void Update() {
		if ( Input.GetMouseButtonDown( 0 ) ) {
			Vector3 mousePos = Input.mousePosition;
			mousePos.z = 0;

			MakeImpact( mainCamera.ScreenToWorldPoint( mousePos ), 1f );
		}
	}
}
