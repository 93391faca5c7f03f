using System.Reflection;
using System.Runtime.InteropServices;

// 組件的一般資訊
[assembly: AssemblyTitle("edisc2")]
[assembly: AssemblyDescription("數位教材下載器")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("TelleDor")]
[assembly: AssemblyProduct("edisc2")]
[assembly: AssemblyCopyright("Copyright © TelleDor")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: ComVisible(false)]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("edisc2.Tests")]

// Program 以第一個 GuidAttribute 作為單次執行的 Mutex 名稱
[assembly: Guid("5b0c2f4e-8d3a-4f61-9c27-1e6a4b7d9f03")]

// 版本資訊：About 與 GA 記錄讀取組件版本，checkUpdate 比對檔案版本
[assembly: AssemblyVersion("2.0.0.0")]
[assembly: AssemblyFileVersion("2.0.0.0")]
