using UnityEngine;

/// <summary>
/// Lets an animated child point back to the root object that holds the character's main components.
/// </summary>
public class CharacterRootInfo : MonoBehaviour {
  // If a root object is of a different kind than this object,
  // this object may need to reference it when trying to do something.
  [SerializeField]
  private GameObject baseObject;

  public GameObject BaseObject {
    get {
      return baseObject;
    }
    set {
      baseObject = value;
    }
  }
}
