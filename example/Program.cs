// Crypts the text with the key, then decrypts it back: dotnet run --project example -- <key> <text>
WL.ACDWDUtil util = new WL.ACDWDUtil(args[0]);
string sCrypte = util.BRIDATOCrypte(args[1]);
System.Console.WriteLine(sCrypte);
System.Console.WriteLine(util.BRIDATODecrypte(sCrypte));
