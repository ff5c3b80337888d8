// 型を持たず using だけで名指しされる名前空間 (SDockPane.ButtonsAndMenus.cs, SDockPane.Tabs.cs)
namespace Norterex.Win32 { }
namespace Norterex.Common { }
namespace Norterex.Controls.Design { }
