using UnityEngine;

/// <summary>
/// A pooled obstacle that scrolls down with the background. It scores when it reaches the dead line
/// and then returns itself to the pool.
/// </summary>
public class EnemyCtrl : MonoBehaviour
{
    private void Update()
    {
        // Every enemy is reactivated each frame unless game_set is true, including pooled enemies
        // that are waiting to spawn.
        if (GameMgr.instance.game_set)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        if (!GameMgr.instance.timescale_state)
        {
            // speed is a distance per sixtieth of a second, so the fall is the same at any frame
            // rate.
            this.transform.Translate(0f, -GameMgr.instance.speed * 60f * Time.deltaTime, 0f);
        }
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Dead Line")
        {
            // One point per obstacle reaching the dead line; deactivating it stops it scoring
            // again.
            GameMgr.instance.score_update();//점수 업데이트
            this.gameObject.SetActive(false);
        }
    }
}
