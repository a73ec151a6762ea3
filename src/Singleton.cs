// シングルトン

public abstract class Singleton<T> : System.IDisposable
    where T : class
{
    /// <summary>
    /// Lets Dispose run its cleanup once and tells the finalizer whether OnDispose has already run.
    /// </summary>
    private bool isDisposed;

    // シングルトン
    private static T sharedInstance;

    // コンストラクタ
    protected Singleton() {}

    public void Dispose()
    {
        if (!isDisposed)
        {
            isDisposed = true;

            this.OnDispose();

            System.GC.SuppressFinalize(this);

            // Clearing the static reference makes the next Instance call create a fresh object.
            sharedInstance = null;

        }
    }

    protected virtual void OnDispose()
    {
        // Dispose 呼び出し時の 終了処理
    }

    /// <summary>
    /// 現在のインスタンスを参照するプロパティ
    /// </summary>
    public static T Instance
    {
        get
        {
            if (sharedInstance == null)
            {
                // The true argument lets this call a nonpublic constructor of T, such as a
                // protected one.
                sharedInstance = System.Activator.CreateInstance(typeof(T), true) as T;
            }
            return sharedInstance;
        }
    }

    /// <summary>
    /// Runs only when Dispose was not called, because Dispose suppresses finalization.
    /// </summary>
    ~Singleton()
    {
        if (!isDisposed)
        {
            this.OnDispose();
        }
    }
}
