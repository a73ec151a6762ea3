using UnityEngine;

/// <summary>
/// 汎用的なシングルトンパターンのスクリプト
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour
  where T : MonoBehaviour
{

  /// <summary>
  /// 現在のインスタンス
  /// </summary>
  protected static T sharedInstance = null;

  /// <summary>
  /// 現在のインスタンスを参照するプロパティ
  /// </summary>
  public static T Instance {
    // Looked up lazily, so objects asking in Awake can get an instance whose own Awake has not run
    // yet.
    get {
      if (SingletonMonoBehaviour<T>.sharedInstance == null) {
        // Scene search; costly, but done only while no instance is cached.
        SingletonMonoBehaviour<T>.sharedInstance = FindObjectOfType (typeof(T)) as T;

        if (SingletonMonoBehaviour<T>.sharedInstance == null) {
          // Logs an error and returns null if no such object exists in the scene.
          Debug.LogError (typeof(T) + " が ありません");
        }
      }
      return SingletonMonoBehaviour<T>.sharedInstance;
    }
  }

  /// <summary>
  /// Awake は Start の前に呼び出される。
  /// </summary>
  protected virtual void Awake ()
  {
    // A second copy destroys its own GameObject, so the first instance is kept. An instance that
    // Instance already found before its Awake is that first one.
    if (SingletonMonoBehaviour<T>.sharedInstance != null && SingletonMonoBehaviour<T>.sharedInstance != this) {
      Debug.Log ("Singleton MonoBehaviour はすでに生成されています");
      Destroy (this.gameObject);
      return;
    }

    // Initialize runs only for the instance that is kept.
    SingletonMonoBehaviour<T>.sharedInstance = this as T;

    this.Initialize ();
  }

  /// <summary>
  /// 初期化処理
  /// </summary>
  protected virtual void Initialize ()
  {
    // なにかしたい場合はoverrideして使ってくだされ
  }
}
