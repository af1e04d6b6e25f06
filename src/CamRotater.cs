using UnityEngine;

public class CamRotater : MonoBehaviour
{
    private CamConfig _config;
    private PlayerController _player;

    private float _time;

    public void LoadData(CamConfig config, PlayerController player)
    {
        _config = config;
        _player = player;
    }

    private void Update()
    {
        _time += Time.deltaTime;
        // The roll is scaled by the player's current move, so there is none while standing still.
        var angle = Mathf.Sin(_time * _config.walkRotateSpeed) * _config.walkRotateStrength * _player.CurrentDir.magnitude;
        transform.localRotation = Quaternion.Euler(0, 0, angle);
    }
}
