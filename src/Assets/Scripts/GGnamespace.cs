// 作者自己的命名空间: Manager_UI管理器 与 Manager_图片管理器 引用它, 其中没有它们用到的东西。
namespace GGnamespace { }
