using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The player's plane: flies with the input axes while alive, and raises its shield when asked.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public PlayerStates CurrentPlayerStates = PlayerStates.Alive;
    public Collider collider;
    /// <summary>
    /// The plane's model; it banks while moving sideways.
    /// </summary>
    public Transform playerPlane;
    public GameObject Shield;
    public float speed = 8f;
    public float shieldTime = 3f;
    public float xLimit = 3.5f;
    public float zMin = -6f;
    public float zMax = 6f;
    [HideInInspector]
    public bool isShield;

    private GameDataManager gameDataManager;
    private GameUIController gameUIController;
    private Coroutine shieldRoutine;

    void Awake()
    {
        gameDataManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<GameDataManager>();
        gameUIController = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<GameUIController>();
    }

    /// <summary>
    /// The spawned plane becomes the player that the HUD, the drops and the towers look up, and its
    /// super weapon starts charging.
    /// </summary>
    void OnSpawned()
    {
        CurrentPlayerStates = PlayerStates.Alive;
        gameDataManager.setPlayerInstance(transform);
        gameUIController.startSuperBullet();
    }

    void Update()
    {
        if (CurrentPlayerStates != PlayerStates.Alive)
            return;
        float h = CrossPlatformInputManager.GetAxis("Horizontal");
        float v = CrossPlatformInputManager.GetAxis("Vertical");
        Vector3 position = transform.position + new Vector3(h, 0f, v) * speed * Time.deltaTime;
        position.x = Mathf.Clamp(position.x, -xLimit, xLimit);
        position.z = Mathf.Clamp(position.z, zMin, zMax);
        transform.position = position;
        playerPlane.localRotation = Quaternion.Euler(0f, 0f, -30f * h);
    }

    public void showShield()
    {
        if (shieldRoutine != null)
            StopCoroutine(shieldRoutine);
        shieldRoutine = StartCoroutine(ShieldTiming());
    }

    IEnumerator ShieldTiming()
    {
        isShield = true;
        Shield.SetActive(true);
        yield return new WaitForSeconds(shieldTime);
        isShield = false;
        Shield.SetActive(false);
    }
}
