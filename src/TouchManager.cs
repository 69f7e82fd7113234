/*
 * Turns new touches into shape taps while the game is playing. Each touch that begins is mapped
 * through the main camera to a world point, and a small circle there is tested for a 2D collider.
 * A hit object tagged ShapeTag gets ShapeClicked and is then passed to the ColorTap or ComboTrick
 * manager, depending on the menu's current mode. Manager objects are looked up once in Awake.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
    [SerializeField]
    GameObject TouchImageGO;

    GameObject ColorTapManagerGO, ComboTrickManagerGO, PauseManagerGO, MenuManagerGO;
    MenuManager.Mode GameMode;

    void Awake() {
        MenuManagerGO = GameObject.Find("MenuManager");
        ColorTapManagerGO = GameObject.FindWithTag("ColorTapManagerTag");
        ComboTrickManagerGO = GameObject.FindWithTag("ComboTrickManagerTag");
        PauseManagerGO = GameObject.Find("PauseManager");
    }

	// Update is called once per frame
	void Update () {
        if(PauseManagerGO.GetComponent<PauseManager>().PauseState == PauseManager.State.Playing) {
            for(int i = 0; i < Input.touchCount; i++) {
                if (Input.GetTouch(i).phase == TouchPhase.Began) {
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                    // The circle has a radius of 0.1 world units, and only one overlapping
                    // collider is returned.
                    Collider2D ShapeCollider = Physics2D.OverlapCircle(ray.origin, 0.1f);
                    if(ShapeCollider != null) {
                        GameObject ShapeGO = ShapeCollider.gameObject;
                        if(ShapeGO.tag == "ShapeTag") {
                            ShapeGO.GetComponent<ShapeEffect> ().ShapeClicked();
                            // The mode is read again on every tap, so a mode change takes effect
                            // on the next touch.
                            MenuManager.Mode GameMode = MenuManagerGO.GetComponent<MenuManager>().GameMode;
                            if(GameMode == MenuManager.Mode.ColorTap) {
                                ColorTapManagerGO.GetComponent<ColorTapManager>().ShapeClickedEvent(ShapeGO);
                            }
                            else {
                                // Every mode other than ColorTap is routed to the ComboTrick
                                // manager.
                                ComboTrickManagerGO.GetComponent<ComboTrickManager>().ShapeClickedEvent(ShapeGO);
                            }
                        }
                    }
                }
            }
        }
	}
}
