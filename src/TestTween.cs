/*
 * Pressing Space plays one scale pulse: uniform scale follows 1 + sin(theta)·Scale while theta
 * rises from 0 to 180 degrees at Speed degrees per second. It then returns to 1.
 */
using UnityEngine;

/// <summary>
/// 開発用コード
/// </summary>
public class TestTween : MonoBehaviourBase {
    private Transform   trans;

    private bool isTween;

    private float theta;

    [SerializeField]
    private float Speed = 1000.0f;

    [SerializeField]
    private float Scale = 0.5f;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Start() {
        this.trans = this.transform;

        this.isTween = false;
	}

    /// <summary>
    /// 更新
    /// </summary>
    private void Update() {
        if (!this.isTween) {
            if (Input.GetKeyDown(KeyCode.Space)) {
                StartTween();
            }
        } else {
            float scale = 1.0f;

            // At Speed 1000 the pulse lasts 0.18 seconds; with Scale 0.5 it peaks at 1.5 when
            // theta is 90.
            this.theta += (Time.deltaTime * Speed);
            // On the frame theta passes 180, scale stays 1.0, so the object ends at exactly unit
            // scale.
            if(this.theta > 180.0f) {
                this.isTween = false;
            } else {
                scale += Mathf.Sin(theta * Mathf.Deg2Rad) * this.Scale;
            }

            this.trans.localScale = new Vector3(scale, scale, scale);
        }
    }

    /// <summary>
    /// Calling this during a pulse restarts it from theta 0.
    /// </summary>
    public void StartTween() {
        this.isTween = true;
        this.theta = 0.0f;
    }
}
