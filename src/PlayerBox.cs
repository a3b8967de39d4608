/*
 * A stackable box the player launches. It starts kinematic, registers with PlayerController, and
 * activates once the player's highest point rises above it. After activation, touching an obstacle
 * asks PlayerController to destroy it, plays a hit sound and spawns an effect shortly after. The
 * jump methods push it up and sideways, add spin and notify its skin. During a run the skin is
 * drawn at random from the completed achievements plus Default, otherwise the selected skin is
 * used, and it is refreshed whenever SkinManager announces a change. Destruction either happens at
 * once, unregistering the object, or goes through a Destroy animation whose event finishes the
 * job.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerBox : MonoBehaviour
{
    /// <summary>
    /// These static tuning values are shared by all boxes; the force is (±SIDE_POWER, 1, 0) *
    /// POWER, which gives (1.5, 15, 0) with the defaults, applied as an impulse.
    /// </summary>
    public static float SIDE_POWER =0.1f;
    public static float POWER =15;

    public static ForceMode FORCE_MODE = ForceMode.Impulse;
    public Rigidbody rigid;
    public Collider collider;
 

    public List<SkinData> skins = new List<SkinData>();
    

    BaseSkin currentSkin;

    public bool isActivated;
    public GameObject destroyFx;
    public Animator anim;

    public void Start()
    {
        // The box stays kinematic until its first jump, so physics does not move it before then.
        rigid.isKinematic = true;
        PlayerController.Instance.RegisterRawBlock(gameObject);
        transform.localEulerAngles = new Vector3(0, Random.Range(-20, 20), 0);

        RefreshSkin();
        SkinManager.Instance.onSkinChanged += RefreshSkin;
    }

    
    void RefreshSkin()
    {
        if (currentSkin != null)
        {
            currentSkin.gameObject.SetActive(false);
        }

        SkinData target = null;
        if(GameManager.IS_IN_GAME)
        {
            var completedAchievements = SandboxAchievements.Instance.GetSortedListOfCompletedAchievements();
            if (completedAchievements != null && completedAchievements.Count > 0)
            {
                // One extra slot holds Default, so with two completed achievements each of the
                // three names has a one-in-three chance.
                string[] desiredSkinNames = new string[completedAchievements.Count + 1];

                for (int i = 0; i < completedAchievements.Count; i++)
                {
                    desiredSkinNames[i] = completedAchievements[i].achievementId;
                }

                desiredSkinNames[desiredSkinNames.Length - 1] = "Default";

                string skinToSearch = desiredSkinNames[Random.Range(0, desiredSkinNames.Length)];
                // There is no break, so if several entries share the id, the last one wins.
                for (int i = 0; i < skins.Count; i++)
                {
                    if (skins[i].skinID == skinToSearch)
                    {
                        target = skins[i];
                    }
                }

                
            }
        }

        if(target ==null)
        {
            // SingleOrDefault throws if more than one skin has the current id.
            target = skins.SingleOrDefault(o => o.skinID == SkinManager.CURRENT_SKIN);
        }


        currentSkin = target.skin;
        currentSkin.gameObject.SetActive(true);
    }

    private void Update()
    {
        if (!isActivated)
        {
            if (PlayerController.maxY > transform.position.y)
            {
                Activate();
            }
        }
    }

    public void Activate()
    {
        PlayerController.registerNewBoxRequest(this);
        isActivated = true;
        collider.enabled = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (isActivated && collision.collider.tag == "Obstacle")
        {
            PlayerController.destroyBoxRequest(this);
            SoundManager.Instance.PlaySingleSfx(E_SFX_Single.Hit);
            Invoke("SpawnDestroyFx", 0.2f);
        }
    }

    void SpawnDestroyFx()
    {
        Instantiate(destroyFx, transform.position, Quaternion.identity);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isActivated && other.tag == "Obstacle")
        {
            PlayerController.destroyBoxRequest(this);
            SoundManager.Instance.PlaySingleSfx(E_SFX_Single.Hit);
            Invoke("SpawnDestroyFx", 0.2f);
        }


        // Score triggers are handled whether or not the box is activated.
        if (other.tag == "ScoreTrigger")
        {
            other.GetComponent<ScoreTrigger>().OnBoxTriggered(this);
        }
    }

    public void JumpLeft()
    {
        rigid.isKinematic = false;
        // Zeroing the velocity first gives every jump the same impulse result, whatever the box
        // was doing before.
        rigid.velocity = Vector3.zero;
        rigid.AddForce(new Vector3(SIDE_POWER, 1, 0) * POWER, FORCE_MODE);

        rigid.angularVelocity = Vector3.zero;
        rigid.AddTorque(new Vector3(20, 20, 20), ForceMode.Impulse);
        currentSkin.OnTap();
    }

    public void JumpRight()
    {
        rigid.isKinematic = false;
        rigid.velocity = Vector3.zero;
        rigid.AddForce(new Vector3(-SIDE_POWER, 1, 0) * POWER, FORCE_MODE);

        rigid.angularVelocity = Vector3.zero;
        rigid.AddTorque(new Vector3(-20, -20, -20), ForceMode.Impulse);
        currentSkin.OnTap();
    }
    public void DestroySelf(bool immediately)
    {
        if (immediately)
        {
            PlayerController.Instance.UnregisterRawBlock(gameObject);
            Destroy(gameObject);
        }
        else
        {
            // Disabling the collider stops further hits while the animation plays, and its event
            // later calls DestroyAnimationEvent for the immediate path.
            collider.enabled = false;
            anim.Play("Destroy",0, 0);
        }
    }
    public void DestroyAnimationEvent()
    {
        DestroySelf(true);
    }

    void OnDestroy()
    {
        SkinManager.Instance.onSkinChanged -= RefreshSkin;
    }
}
