/*
 * Base for 2D colliders whose trigger and collision callbacks arrive as UniRx streams and are
 * forwarded to empty virtual hooks that a subclass overrides. Each stream is filtered by isActive,
 * which OnEnable and OnDisable keep in step with the component's enabled state, so the hooks don't
 * run while the component is disabled. All subscriptions end with the GameObject, and Initialize
 * runs once at the end of Start for subclass setup.
 */
using UniRx;
using UniRx.Triggers;
using UnityEngine;

// Colliderを持つオブジェクトに付けて
// 当たり判定作れます
// 当たり判定の中で自己破壊とかSEとか入れちゃって良さそう
// 当たり判定内での処理は基本同じにすると良さそう
// 継承して使用
// あえてoverrideできるようにしてる
// （書き忘れた時や部分的に継承できなくするため）
public class RxCollisionBase : MonoBehaviour
{
    /// <summary>
    /// Starts true because the enable observer is only subscribed in Start, after the first
    /// OnEnable has already passed.
    /// </summary>
    private bool isActive = true;

    private void Start()
    {
        // 2Dトリガー
        this.OnTriggerEnter2DAsObservable()
            .Where(collider => isActive)
            .Subscribe(collider => OnCustomTriggerEnter2D(collider))
            .AddTo(this.gameObject);

        this.OnTriggerStay2DAsObservable()
            .Where(collider => isActive)
            .Subscribe(collider => OnCustomTriggerStay2D(collider))
            .AddTo(this.gameObject);

        this.OnTriggerExit2DAsObservable()
            .Where(collider => isActive)
            .Subscribe(collider => OnCustomTriggerExit2D(collider))
            .AddTo(this.gameObject);
        // 2Dコリジョン
        this.OnCollisionEnter2DAsObservable()
            .Where(collision => isActive)
            .Subscribe(collision => OnCustomCollisionEnter2D(collision))
            .AddTo(this.gameObject);

        this.OnCollisionStay2DAsObservable()
            .Where(collision => isActive)
            .Subscribe(collision => OnCustomCollisionStay2D(collision))
            .AddTo(this.gameObject);

        this.OnCollisionExit2DAsObservable()
            .Where(collision => isActive)
            .Subscribe(collision => OnCustomCollisionExit2D(collision))
            .AddTo(this.gameObject);

        // 有効無効切り替え
        this.OnEnableAsObservable()
            .Subscribe(_ =>
            {
                isActive = true;
            })
            .AddTo(this.gameObject);

        this.OnDisableAsObservable()
            .Subscribe(_ =>
            {
                isActive = false;
            })
            .AddTo(this.gameObject);

        // Called after every subscription exists, so a subclass's setup runs with all the streams
        // already in place.
        Initialize();
    }

    protected virtual void Initialize(){}

    protected virtual void OnCustomTriggerEnter2D(Collider2D collider){}

    protected virtual void OnCustomTriggerStay2D(Collider2D collider){}

    protected virtual void OnCustomTriggerExit2D(Collider2D collider){}

    protected virtual void OnCustomCollisionEnter2D(Collision2D collision){}

    protected virtual void OnCustomCollisionStay2D(Collision2D collision){}

    protected virtual void OnCustomCollisionExit2D(Collision2D collision){}
}
