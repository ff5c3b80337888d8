namespace SDockMMB.Properties
{
  using System.CodeDom.Compiler;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Globalization;
  using System.Resources;

  /// <summary>
  ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
  /// </summary>
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
  internal class Resources
  {
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;
    
    /// <summary>
    ///   このクラスのインスタンスが生成されてはなりません。
    /// </summary>
    internal Resources()
    {
    }
    
    /// <summary>
    ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(resourceMan, null))
        {
          ResourceManager temp = new ResourceManager("SDockMMB.Properties.Resources", typeof(Resources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }
    
    /// <summary>
    ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース検索に対する現在のスレッドの CurrentUICulture
    ///   プロパティをオーバーライドします。
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      set
      {
        resourceCulture = value;
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon ControlPanel {
      get {
        object obj = ResourceManager.GetObject("ControlPanel", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon FloppyDrive {
      get {
        object obj = ResourceManager.GetObject("FloppyDrive", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Hearts {
      get {
        object obj = ResourceManager.GetObject("Hearts", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }

    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Internet_Explorer {
      get {
        object obj = ResourceManager.GetObject("Internet_Explorer", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon MediaPlayer {
      get {
        object obj = ResourceManager.GetObject("MediaPlayer", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon MsPaint {
      get {
        object obj = ResourceManager.GetObject("MsPaint", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap SDockLogo {
      get {
        object obj = ResourceManager.GetObject("SDockLogo", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon StandardBlack_Favorites {
      get {
        object obj = ResourceManager.GetObject("StandardBlack_Favorites", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon standardBlack_Folder_Closed {
      get {
        object obj = ResourceManager.GetObject("standardBlack_Folder_Closed", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon standardBlack_Folder_Opened {
      get {
        object obj = ResourceManager.GetObject("standardBlack_Folder_Opened", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon StandardBlack_Heart {
      get {
        object obj = ResourceManager.GetObject("StandardBlack_Heart", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon standardBlack_MyWindowsMedia {
      get {
        object obj = ResourceManager.GetObject("standardBlack_MyWindowsMedia", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon term_wgray {
      get {
        object obj = ResourceManager.GetObject("term_wgray", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Text_orange {
      get {
        object obj = ResourceManager.GetObject("Text_orange", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }

    // Icons read by SDockMMB.
    internal static System.Drawing.Icon Back { get { return (System.Drawing.Icon)ResourceManager.GetObject("Back", resourceCulture); } }
    internal static System.Drawing.Icon Block { get { return (System.Drawing.Icon)ResourceManager.GetObject("Block", resourceCulture); } }
    internal static System.Drawing.Icon Check { get { return (System.Drawing.Icon)ResourceManager.GetObject("Check", resourceCulture); } }
    internal static System.Drawing.Icon Configurator { get { return (System.Drawing.Icon)ResourceManager.GetObject("Configurator", resourceCulture); } }
    internal static System.Drawing.Icon Desktop_Windows { get { return (System.Drawing.Icon)ResourceManager.GetObject("Desktop_Windows", resourceCulture); } }
    internal static System.Drawing.Icon Error { get { return (System.Drawing.Icon)ResourceManager.GetObject("Error", resourceCulture); } }
    internal static System.Drawing.Icon Forward { get { return (System.Drawing.Icon)ResourceManager.GetObject("Forward", resourceCulture); } }
    internal static System.Drawing.Icon Help { get { return (System.Drawing.Icon)ResourceManager.GetObject("Help", resourceCulture); } }
    internal static System.Drawing.Icon Internet { get { return (System.Drawing.Icon)ResourceManager.GetObject("Internet", resourceCulture); } }
    internal static System.Drawing.Icon Printer { get { return (System.Drawing.Icon)ResourceManager.GetObject("Printer", resourceCulture); } }
    internal static System.Drawing.Icon Refresh { get { return (System.Drawing.Icon)ResourceManager.GetObject("Refresh", resourceCulture); } }
    internal static System.Drawing.Icon Save { get { return (System.Drawing.Icon)ResourceManager.GetObject("Save", resourceCulture); } }
    internal static System.Drawing.Icon Search { get { return (System.Drawing.Icon)ResourceManager.GetObject("Search", resourceCulture); } }
    internal static System.Drawing.Icon StandardOrange_Favorites { get { return (System.Drawing.Icon)ResourceManager.GetObject("StandardOrange_Favorites", resourceCulture); } }
    internal static System.Drawing.Icon standardOrange_Folder_Closed { get { return (System.Drawing.Icon)ResourceManager.GetObject("standardOrange_Folder_Closed", resourceCulture); } }
    internal static System.Drawing.Icon standardOrange_Folder_Opened { get { return (System.Drawing.Icon)ResourceManager.GetObject("standardOrange_Folder_Opened", resourceCulture); } }
    internal static System.Drawing.Icon standardOrange_MyWindowsMedia { get { return (System.Drawing.Icon)ResourceManager.GetObject("standardOrange_MyWindowsMedia", resourceCulture); } }
  }
}
