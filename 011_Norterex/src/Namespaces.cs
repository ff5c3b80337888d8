// 型を持たず using だけで名指しされる名前空間 (SDockPane.2.cs, SDockPane.3.cs)
namespace Norterex.Win32 { }
namespace Norterex.Common { }
namespace Norterex.Controls.Design { }
