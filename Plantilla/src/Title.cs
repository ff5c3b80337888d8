/*
 * Builds the application title from a program name, a file part and an update mark, and raises
 * Change whenever one of these is set. FileName and UpdateMark store their values with a leading
 * separator, so with ProgramName "Plantilla", FileName "a.txt" and UpdateMark "*", ToString
 * returns "Plantilla - a.txt *". Init clears the file part and the mark without separators,
 * leaving just the program name, then raises Change.
 */
using System;


namespace Plantilla
{
    /// <summary>アプリケーションのタイトルです</summary>
    [Serializable]
    public struct Title
    {
        /// <summary>タイトルの変更を表すデリゲード</summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントArgs</param>
        public delegate void ChangeEventHandler(Object sender, EventArgs e);

        /// <summary>プロジェクト名</summary>
        private string _programName;

        /// <summary>プロジェクト名</summary>
        public string ProgramName
        {
            get { return _programName; }
            set
            {
                _programName = value;
                // Change is raised only when a handler is attached.
                if (Change != null) Change(this, new EventArgs());
            }
        }

        /// <summary>ファイルのタイトル</summary>
        private string _fileName;

        /// <summary>ファイルのタイトル</summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                // Setting an empty name still stores " - ", so the separator remains; only Init
                // removes the file part entirely.
                _fileName = " - " + value;
                if (Change != null) Change(this, new EventArgs());
            }
        }

        /// <summary>ファイルの更新されたときに立つマーク</summary>
        private string _updateMark;

        /// <summary>ファイルの更新されたときに立つマーク</summary>
        public string UpdateMark
        {
            get { return _updateMark; }
            set
            {
                // A mark "*" is stored as " *", keeping it apart from the file name.
                _updateMark = " " + value;
                if (Change != null) Change(this, new EventArgs());
            }

        }

        public event ChangeEventHandler Change;

        #region 関数

        /// <summary>初期化します</summary>
        public void Init()
        {
            _fileName = "";
            _updateMark = "";

            Change(this, new EventArgs());

        }

        /// <summary>文字列の指定をします</summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Null parts concatenate as empty, so before any setter or Init runs the result is
            // just the program name, or an empty string.
            return _programName + _fileName + _updateMark;
        }

        #endregion
    }

}
