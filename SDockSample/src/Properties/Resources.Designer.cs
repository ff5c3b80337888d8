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
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Back {
      get {
        object obj = ResourceManager.GetObject("Back", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Block {
      get {
        object obj = ResourceManager.GetObject("Block", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Check {
      get {
        object obj = ResourceManager.GetObject("Check", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Configurator {
      get {
        object obj = ResourceManager.GetObject("Configurator", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Desktop_Windows {
      get {
        object obj = ResourceManager.GetObject("Desktop_Windows", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Error {
      get {
        object obj = ResourceManager.GetObject("Error", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Forward {
      get {
        object obj = ResourceManager.GetObject("Forward", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Help {
      get {
        object obj = ResourceManager.GetObject("Help", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Internet {
      get {
        object obj = ResourceManager.GetObject("Internet", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Printer {
      get {
        object obj = ResourceManager.GetObject("Printer", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Refresh {
      get {
        object obj = ResourceManager.GetObject("Refresh", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Save {
      get {
        object obj = ResourceManager.GetObject("Save", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon Search {
      get {
        object obj = ResourceManager.GetObject("Search", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon StandardOrange_Favorites {
      get {
        object obj = ResourceManager.GetObject("StandardOrange_Favorites", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon standardOrange_Folder_Closed {
      get {
        object obj = ResourceManager.GetObject("standardOrange_Folder_Closed", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon standardOrange_Folder_Opened {
      get {
        object obj = ResourceManager.GetObject("standardOrange_Folder_Opened", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
    
    /// <summary>
    ///   System.Drawing.Icon のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Icon standardOrange_MyWindowsMedia {
      get {
        object obj = ResourceManager.GetObject("standardOrange_MyWindowsMedia", resourceCulture);
        return ((System.Drawing.Icon)(obj));
      }
    }
  }
}
