using UnityEngine;

/// <summary>
/// ロングタップ
/// </summary>
public class LongTap : MonoBehaviour {

    /// <summary>
    /// ロングタップとみなす秒数
    /// </summary>
    private const float LONGTAPDIRATION = 0.3f;

    /// <summary>
    /// 押してる時間
    /// </summary>
    private float sec;

    /// <summary>
    /// タッチ判定中か
    /// </summary>
    private bool isTap = false;

    /// <summary>
    /// ロングタップで処理をさせるオブジェクト
    /// </summary>
    public GameObject target;

    /// <summary>
    /// 指定したobject.messageをタップした時の処理に
    /// </summary>
    [SerializeField]
    public string TapFunction;

    /// <summary>
    /// 指定したobject.messageをロングタップした時の処理に
    /// </summary>
    [SerializeField]
    public string LongTapFunction;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake() {
	}

	/// <summary>
	/// 経過時間チェック
	/// </summary>
	private void Update() {
	    // 短押しか
        if(this.isTap) {
            // 押下時からの時間を足す 
            this.sec += Time.deltaTime;

            // ロングタップとみなす時間を超えてるか
            if(LONGTAPDIRATION <= this.sec) {
                // ロングタップ時の関数呼び出し
                if(this.LongTapFunction != string.Empty) {
                    // Fires once per press: isTap is cleared right after, so holding past 0.3
                    // seconds sends the long-tap message once and the release that follows sends
                    // no tap message.
                    this.target.SendMessage(this.LongTapFunction, this.gameObject, SendMessageOptions.DontRequireReceiver);
                }

                // 全ての処理をリセット 
                this.isTap = false;
                this.sec   = 0.0f;
            }
        }
	}

    /// <summary>
    /// 指定したObjectがタッチされたら呼ばれる 
    /// </summary>
    private void OnPress(bool isPress) {
        // タッチ判定が true か  
        if(isPress) {
            // 押下時の時間を覚えておく
            this.sec = 0.0f;

            // ロングタップチェック開始
            this.isTap = true;
        }
        else if(this.isTap) {
            // タップ時の関数呼び出し
            if(this.TapFunction != string.Empty) {
                // Reached only if the press was released before 0.3 seconds and no drag cleared
                // isTap, so each press sends either the tap message or the long-tap message, not
                // both.
                this.target.SendMessage(this.TapFunction, this.gameObject, SendMessageOptions.DontRequireReceiver);
            }

            // 全ての処理をリセット 
            this.isTap = false;
            this.sec   = 0.0f;
        }
    }

    /// <summary>
    /// ドラッグされたらタップの処理停止
    /// </summary>
    private void OnDrag (Vector2 delat) {
        // Any drag cancels both messages; sec is left as is because the next press resets it to
        // zero.
        this.isTap = false;
    }

    /// <summary>
    /// ドラッグ出たらタップの処理停止
    /// </summary>
    private void OnDragOut () {
        // Leaving the object mid-drag also cancels, so a release elsewhere sends no tap message.
        this.isTap = false;
    }
}
