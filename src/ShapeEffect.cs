/*
 * Drives one tappable shape from appearing to removal. Start picks a random target scale and
 * drift, sizes the collider from that scale, then starts a grow-in animation and a lifetime timer
 * that later plays a shrink-out animation. CurrentState starts at Spawned, its default value, and
 * becomes CanBeDestroyed after the shrink-out; Update then destroys the object. ShapeClicked
 * removes the collider, marks the shape Clicked and plays a splash animation for its color. Once a
 * shape is Clicked, neither animation coroutine changes its state again.
 */
using System;
using UnityEngine;
using System.Collections;

public class ShapeEffect : MonoBehaviour
{
    float RdScale, RdRotationStrenght;

    public enum State {Spawned, Clicked, Exploding, CanBeDestroyed}
    public float LifeTime;
    public ShapeManager.Color Color;
    public ShapeManager.Type Type;
    public State CurrentState;

    Animation Anim;
    Animator Animator;
    GameObject PauseManagerGO;

    void Start()
    {
        // This is the target scale, between 25 and 50. It feeds the collider radius and the peak
        // of both scale curves.
        RdScale = UnityEngine.Random.Range(25f, 50f);
        // Drift in -0.5..0.5 is used every physics step as both the upward force and the degrees
        // of spin, so negative values push the shape down and reverse its spin.
        RdRotationStrenght = UnityEngine.Random.Range(-0.5f, 0.5f);

        Anim = gameObject.AddComponent<Animation>();
        Animator = gameObject.AddComponent<Animator>();

        // Starts at the same 0.05 scale that the grow-in curve begins from.
        transform.localScale = new Vector2(0.05f, 0.05f);
        // This must run after RdScale is set, because the radius is derived from it.
        SetColliderRadius();
        StartCoroutine(SpawnAnimation());
        StartCoroutine(SetLifeTime());

        PauseManagerGO = GameObject.Find("PauseManager");
    }

    void Update()
    {
        if(CurrentState == State.CanBeDestroyed) { Destroy(gameObject); }
    }

    void FixedUpdate() {
        GetComponent<Rigidbody2D>().AddForce(Vector2.up * RdRotationStrenght);
        transform.Rotate(0, 0, RdRotationStrenght);
    }

    IEnumerator SetLifeTime() {
        // LifeTime is counted from Start, so it includes the 0.4 s grow-in.
        yield return new WaitForSeconds(LifeTime);
        StartCoroutine(UnSpawnAnimation());
    }

    IEnumerator SpawnAnimation() {  
        AnimationClip clip = new AnimationClip();
        AnimationCurve curve = new AnimationCurve();

        clip.legacy = true;
        curve.AddKey(new Keyframe(0.0f, 0.05f));
        // The curve overshoots to 110% at 0.3 s, then settles at 0.4 s. For example, an RdScale of
        // 40 peaks at 44 and ends at 40.
        curve.AddKey(new Keyframe(0.3f, RdScale*1.1f));
        curve.AddKey(new Keyframe(0.4f, RdScale));
        
        clip.SetCurve("", typeof(Transform), "localScale.x", curve);
        clip.SetCurve("", typeof(Transform), "localScale.y", curve);

        Anim.AddClip(clip, "SpawnSmooth");
        Anim.wrapMode = WrapMode.Once;
        Anim.Play("SpawnSmooth");

        // The clip's length comes from its last key, so this wait is 0.4 s.
        yield return new WaitForSeconds(clip.length);
        // A tap during the grow-in keeps the Clicked state.
        if(CurrentState != State.Clicked) CurrentState = State.Spawned;
    }

    IEnumerator UnSpawnAnimation() {
        AnimationClip clip = new AnimationClip();
        AnimationCurve curve = new AnimationCurve();

        clip.legacy = true;
        curve.AddKey(new Keyframe(0.0f, RdScale));
        curve.AddKey(new Keyframe(0.3f, RdScale*1.1f));
        curve.AddKey(new Keyframe(0.4f, 0.05f));
        
        clip.SetCurve("", typeof(Transform), "localScale.x", curve);
        clip.SetCurve("", typeof(Transform), "localScale.y", curve);

        Anim.AddClip(clip, "DestroySmooth");
        Anim.wrapMode = WrapMode.Once;
        Anim.Play("DestroySmooth");
        
        yield return new WaitForSeconds(clip.length);
        // A tap during the shrink-out keeps Clicked, so the shape is not flagged for destruction.
        if(CurrentState != State.Clicked) CurrentState = State.CanBeDestroyed;
    }

    void SetColliderRadius() {
        CircleCollider2D Collider = GetComponent<CircleCollider2D>();

        // The radius shrinks as the scale grows, so radius times the target scale is always 100.
        // For example, a scale of 40 gives a radius of 2.5.
        Collider.radius = 100f/RdScale;
    }

    IEnumerator ExplodeAnim() {
        // The controller is loaded from Resources under the color enum name in lower case plus
        // "_splash_0".
        Animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(Color.ToString().ToLower() + "_splash_0");

        AnimationClip clip = Animator.runtimeAnimatorController.animationClips[0];
        // The sprite is hidden 0.32 s before the end of the controller's first clip.
        yield return new WaitForSeconds(clip.length-0.32f);
        GetComponent<SpriteRenderer>().enabled = false;

    }

    public void ShapeClicked() {
        // Acts only once per shape and only while the game is playing. Destroying the collider
        // also stops later overlap tests from hitting this shape.
        if(CurrentState != State.Clicked &&
            PauseManagerGO.GetComponent<PauseManager>().PauseState == PauseManager.State.Playing) 
        {
            Destroy(GetComponent<CircleCollider2D>());
            CurrentState = State.Clicked;
            StartCoroutine(ExplodeAnim());
        }
    }
}
