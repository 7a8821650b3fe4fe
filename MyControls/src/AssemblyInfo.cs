using System.Runtime.CompilerServices;

// 测试项目可以调用内部类 MainX
[assembly: InternalsVisibleTo("MusicTalent.Tests")]
