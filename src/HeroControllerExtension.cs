/*
 * Keeps the hero's health and reports it as a 0 to 1 fraction through the static
 * NormalizedHealthLeft event after each damage or heal. The other methods make no decisions: they
 * raise static events or toggle the weapon and fly particle objects. pickupAnimHandler also resets
 * the pickup state on the HeroCtrl component of the same object.
 */
using UnityEngine;
using CnControls;

public class HeroControllerExtension : MonoBehaviour
{
    public delegate void NormalizedHealth(float value);
    public static event NormalizedHealth NormalizedHealthLeft;

    public float healthLeft;
    public float totalHealth;

    public GameObject miniGun;
    public GameObject rocketLauncher;
    public GameObject[] flyParticles;

    public delegate void PickedUpPerson();
    public static event PickedUpPerson HasPickedUpPerson;

    public delegate void SwitchPerson();
    public static event SwitchPerson SwitchPersons;

    public delegate void LandingEffect();
    public static event LandingEffect OnLandingEffect;

    public delegate void SetPosition();
    public static event SetPosition OnSetPosition;

    /// <summary>
    /// Double health scales current and maximum together, so the fraction is unchanged: 50 of 100
    /// becomes 100 of 200, still 0.5. It applies again on each enable.
    /// </summary>
    private void OnEnable()
    {
        if(PlayerPrefs.GetInt(MyPlayerPrefs.doubleHealth, 0) == 1)
        {
            healthLeft = healthLeft * 2;
            totalHealth = totalHealth * 2;
        }
    }

    /// <summary>
    /// Ignored once the level has ended. Health is clamped at 0, so 30 damage on 20 health leaves
    /// 0, and 0 is broadcast.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        if (!GameConstants.levelFailed && !GameConstants.levelComplete)
        {

            healthLeft -= damage;
            if (healthLeft < 0f)
            {
                healthLeft = 0f;
            }
            float normalizedHealth = normalizeHealth();


            if (NormalizedHealthLeft != null)
            {
                NormalizedHealthLeft(normalizedHealth);
            }
        }
    }

    /// <summary>
    /// totalHealth must be nonzero for a meaningful fraction.
    /// </summary>
    private float normalizeHealth()
    {
        return healthLeft / totalHealth;
    }

    public void pickupAnimHandler()
    {
        GetComponent<HeroCtrl>().SetPickUpAnimValue(false);
        GetComponent<HeroCtrl>().ChangeAnimator();
        if (OnSetPosition != null)
        {
            OnSetPosition();
        }
    }

    public void ShowWeaponary()
    {
        miniGun.SetActive(true);
        rocketLauncher.SetActive(true);
    }

    public void HasPickedUp()
    {
        if (HasPickedUpPerson != null)
        {
            HasPickedUpPerson();
        }
    }

    public void SwitchPersonInHand()
    {
        if (SwitchPersons != null)
        {
            SwitchPersons();
        }
    }

    public void SetFlyParticles(bool check)
    {
        for(int i = 0; i < flyParticles.Length; i++)
        {
            flyParticles[i].SetActive(check);
        }
    }

    /// <summary>
    /// Capped at totalHealth: 90 of 100 plus 25 gives 100. The result is broadcast like
    /// ApplyDamage, even after the level has ended.
    /// </summary>
    public void AddHealth(float amount)
    {
        if (healthLeft + amount > totalHealth)
        {
            healthLeft = totalHealth;
        }
        else
        {
            healthLeft += amount;
        }
        float normalizedHealth = normalizeHealth();
        if (NormalizedHealthLeft != null)
        {
            NormalizedHealthLeft(normalizedHealth);
        }
    }

    public void HandleLandingEffect()
    {
        if (OnLandingEffect != null)
        {
            OnLandingEffect();
        }
    }
}
