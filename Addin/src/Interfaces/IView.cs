using System.Reflection;

namespace Addin.Interfaces
{
    /// <summary>
    /// ビュー用ベースクラス
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// 自分の名前を返す
        /// </summary>
        string ViewName { get; }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="host">ホストインタフェース</param>
        void initialize(IHost host);

        /// <summary>
        /// コンポーネントの状態を保存する
        /// </summary>
        /// <returns></returns>
        string saveConfig();

        /// <summary>
        /// コンポーネントの状態を読み込む
        /// </summary>
        /// <param name="config">コンポーネント設定</param>
        void loadConfig(string config);

        /// <summary>
        /// 表示設定モードの情報
        /// </summary>
        /// <param name="panelName"></param>
        void settingUpdate(string panelName);

        /// <summary>
        /// アセンブリを返す
        /// </summary>
        /// <returns></returns>
        Assembly getAssembly();

    }
}
