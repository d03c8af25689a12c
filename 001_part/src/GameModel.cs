/*
 * Shared base for character models. It names the clips, clip groups and mount points that
 * subclasses wire up, and adds helpers for the skinned mesh, a transparent shader, a fade-in and
 * mounting items. Subclasses call init and then saveOriginalColor, and doFadeIn relies on that
 * saved color to restore the material afterward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameModel : ActorModel
{
	public static string ANIM_GROUP_MOVEMENT = "movement";
	public static string ANIM_GROUP_ATTACK = "attack";
	public static string ANIM_GROUP_ATTACK2 = "attack2";
	public static string ANIM_GROUP_SHOOT = "shoot";
	public static string ANIM_GROUP_THROW_KNIFE = "throwKnife";
	public static string ANIM_GROUP_LIGHT = "light";
	public static string ANIM_GROUP_HIT = "hit";
	public static string ANIM_GROUP_JUMP = "jump";
	public static string ANIM_GROUP_SPECIAL = "special";
	public static string ANIM_GROUP_SPECIAL2 = "special2";
	
	public static string ANIM_READY = "ready";
	public static string ANIM_WALK = "run";
	public static string ANIM_CHARGE = "rush";
	public static string ANIM_JUMP = "jump";
	public static string ANIM_FALL = "fall";
	public static string ANIM_LAND = "land";
	public static string ANIM_CLIMB = "climb";
	public static string ANIM_CLIMB_IDLE = "climbIdle";
	public static string ANIM_HANG = "hang";
	public static string ANIM_FLIP = "flip";
	public static string ANIM_PUSH = "push";
	public static string ANIM_SWING = "swing";
	public static string ANIM_BACKSWING = "backswing";
	public static string ANIM_PICKUP = "pickup";
	public static string ANIM_IDLE_HOLD = "idlehold";
    public static string ANIM_RUN_HOLD = "runhold";
	public static string ANIM_THROW = "throw";
	public static string ANIM_THROW_KNIFE = "throwKnife";
	public static string ANIM_SHOOT_BOW = "shootBow";
	public static string ANIM_SHOOT = "shoot";
	public static string ANIM_LIGHT1 = "light1";
	public static string ANIM_LIGHT2 = "light2";
	public static string ANIM_HIT = "hit";
	public static string ANIM_STRAFE_LEFT = "strafeleft";
	public static string ANIM_STRAFE_RIGHT = "straferight";
	public static string ANIM_CAST1 = "castShortRightArmUp";
	public static string ANIM_KNOCKDOWN = "knockdown";
	public static string ANIM_TAUNT = "taunt";
	public static string ANIM_DIE = "die";

	public static string MOUNT_RIGHT_HAND = "mount3";
	public static string MOUNT_LEFT_HAND = "mount4";
	
	protected GameActor actor;
	
	protected Shader transparentShader;
	protected SkinnedMeshRenderer skinnedMesh;
	/// <summary>
	/// Stays blue until saveOriginalColor runs, so getOriginalColor and doFadeIn use blue if that
	/// was never called.
	/// </summary>
	protected Color orginalColor = Color.blue;
	protected bool hasSavedColor;

	// Derived classes should call into this
	public virtual void init(GameActor actor)
	{
		// The base no-argument init runs first. The actor argument is not stored here, so
		// subclasses assign it themselves.
		init();
		if (skinnedMesh == null) {
			skinnedMesh = (SkinnedMeshRenderer)GetComponentInChildren (typeof(SkinnedMeshRenderer));
		}
	}
	
	public void saveOriginalColor() {
		// Only the first call records a color, so a later tint on the material is not mistaken for
		// the original. It reads sharedMaterial, the asset every user shares.
		if (!hasSavedColor) {
			orginalColor = getSkinnedMeshRenderer().sharedMaterial.color;
			hasSavedColor = true;
		}
	}
	
	protected IEnumerator doFadeIn()
	{
		float timeLast = 0f;

		// Accessing material gives this renderer its own copy, so the shader swap and alpha ramp
		// leave other models using the same asset untouched.
		Shader originalShader = getSkinnedMeshRenderer().material.shader;
		getSkinnedMeshRenderer().material.shader = getTransparentShader();
		Color originalColor = getOriginalColor ();

		// Alpha climbs from 0 to 1 over half a second. With 0.1 s frames it reads 0.2, 0.4, 0.6,
		// 0.8 and about 1.0, then the loop ends.
		while (timeLast < 0.5f) {
			timeLast += Time.deltaTime;
			getSkinnedMeshRenderer().material.color = new Color (1.0f, 1.0f, 1.0f, timeLast / 0.5f);
			yield return null;
		}

		// Puts back the saved shader and color, replacing the white the ramp left behind.
		getSkinnedMeshRenderer().material.shader = originalShader;
		getSkinnedMeshRenderer().material.color = originalColor;
	}

	public void mountItem(Transform tWeapon, string mountName) {
		// The item is parented under the named descendant and snapped to its origin and rotation
		// before MountInfo configures it.
		tWeapon.parent = GameUtil.FindTFromBase(gameObject, mountName);
		tWeapon.localPosition = Vector3.zero;
		tWeapon.localRotation = Quaternion.identity;
		MountInfo.configureMountInfo(tWeapon);
	}
	
	public Color getOriginalColor() {
		return orginalColor;
	}

	public SkinnedMeshRenderer getSkinnedMeshRenderer() {
		if (skinnedMesh == null) {
			skinnedMesh = (SkinnedMeshRenderer)GetComponentInChildren (typeof(SkinnedMeshRenderer));
		}
		return skinnedMesh;
	}

	public Shader getTransparentShader() {
		if (transparentShader == null) {
			// Looked up once per model and cached.
			transparentShader = Shader.Find("Transparent/Diffuse");
		}
		return transparentShader;
	}

	public void stopAnimation(string animName) {
		modelAnimation.Stop(animName);
	}
}
