// Plays the control system's part: loads the module and asks it for the Base64 of each argument.
using System;
using Crestron.Logos.SplusObjects;
using UserModule_BASE64;

class Program
{
    static void Main(string[] args)
    {
        UserModuleClass_BASE64 module = new UserModuleClass_BASE64("BASE64", "1", CrestronStringEncoding.eEncodingASCII);
        foreach (string arg in args)
        {
            // Room for the argument and the two "=" that the padding may append.
            CrestronString input = new CrestronString(CrestronStringEncoding.eEncodingASCII, arg.Length + 2, module);
            input.UpdateValue(arg);
            Console.WriteLine(UserModuleClass_BASE64.GETBASE64(new SplusExecutionContext(), module, input));
        }
    }
}
