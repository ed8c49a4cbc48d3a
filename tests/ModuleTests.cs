/*
 * Tests drive the module through the stub runtime: GETBASE64 on short, padded, empty and long
 * inputs, IsNullBASE64, and the module's event and mutex wrappers, whose calls answer 1 or 0
 * instead of a bool.
 */
using System;
using System.Text;
using System.Threading;
using Crestron.Logos.SplusObjects;
using UserModule_BASE64;
using Xunit;

public class ModuleTests
{
    [Fact]
    public void GetBase64EncodesAndPadsUpToTheResultBuffer()
    {
        UserModuleClass_BASE64 module = new UserModuleClass_BASE64("BASE64", "1", CrestronStringEncoding.eEncodingASCII);
        Func<string, string> encode = text =>
        {
            CrestronString input = new CrestronString(CrestronStringEncoding.eEncodingASCII, text.Length + 2, module);
            input.UpdateValue(text);
            return UserModuleClass_BASE64.GETBASE64(new SplusExecutionContext(), module, input).ToString();
        };
        Assert.Equal("TWFu", encode("Man"));
        Assert.Equal("TWE=", encode("Ma"));
        Assert.Equal("TQ==", encode("M"));
        Assert.Equal("cGFzcz13b3Jk", encode("pass=word"));
        Assert.Equal("", encode(""));
        string long45 = "The quick brown fox jumps over the lazy dog!!";
        // Standard Base64 of these 45 bytes is 60 characters, yet only the first 57 are expected
        // back.
        Assert.Equal(Convert.ToBase64String(Encoding.ASCII.GetBytes(long45)).Substring(0, 57), encode(long45));
    }

    [Fact]
    public void IsNullAnswersOneOnlyForNull()
    {
        Assert.Equal(1, UserModuleClass_BASE64.IsNullBASE64(null));
        Assert.Equal(0, UserModuleClass_BASE64.IsNullBASE64(new object()));
    }

    [Fact]
    public void EventWaitAnswersWhetherItWasSet()
    {
        UserModuleClass_BASE64.__CEvent__BASE64 signal = new UserModuleClass_BASE64.__CEvent__BASE64();
        // Wait(0) on an event never set answers 0 at once.
        Assert.Equal(0, signal.Wait(0));
        new Thread(() => { Thread.Sleep(100); signal.Set(); }).Start();
        // The 5000 ms limit leaves ample room for the set that comes after 100 ms.
        Assert.Equal(1, signal.Wait(5000));
        signal.Reset();
        Assert.Equal(0, signal.Wait(0));
        signal.Close();
    }

    [Fact]
    public void MutexWaitReturnsOnlyAfterTheHolderReleases()
    {
        UserModuleClass_BASE64.__CMutex__BASE64 mutex = new UserModuleClass_BASE64.__CMutex__BASE64();
        Assert.Equal(1, mutex.WaitForMutex());
        int result = 0;
        // The other thread releases what it acquired, because a Mutex can only be released by its
        // owning thread.
        Thread other = new Thread(() => { result = mutex.WaitForMutex(); mutex.ReleaseMutex(); });
        other.Start();
        // The other thread is still blocked after 200 ms, since this thread holds the mutex.
        Assert.False(other.Join(200));
        mutex.ReleaseMutex();
        Assert.True(other.Join(5000));
        Assert.Equal(1, result);
        mutex.Close();
    }
}
