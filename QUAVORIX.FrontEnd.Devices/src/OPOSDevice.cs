/*
 * Wraps an OPOS control object (a COM object) and drives it entirely through late-bound reflection
 * calls on oposDeviceType and oposDevice. Both fields are set once in the constructor, either from
 * a supplied instance or by resolving the class as a CLSID or ProgID and creating it. Every
 * property and method below goes through InvokeMember on that pair, and OPOS result codes come
 * back as ints. The usual lifecycle is TryOpen, then TryClaim, then setting DeviceEnabled, and
 * finally ReleaseAndClose; TryOpen and TryClaim turn non-success codes into IOException.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using QUAVORIX.Core.Debug;


namespace QUAVORIX.FrontEnd.Devices;

public class OPOSDevice
{
    /// <summary>
    /// OPOS result codes compared against method returns; the public ones are also visible to
    /// callers and subclasses.
    /// </summary>
    public const int OPOS_SUCCESS = 0;
    public const int OPOS_E_ILLEGAL = 106;
    private const int OPOS_E_NOEXIST = 109;
    private const int OPOS_E_NOSERVICE = 104;
    private const int OPOS_E_TIMEOUT = 112;

    private readonly string deviceType;
    protected readonly Type oposDeviceType;
    /// <summary>
    /// When true, ConvertStringCharset re-encodes strings through the device's CharacterSet code
    /// page; when false it returns them unchanged.
    /// </summary>
    public bool BinaryConversion = false;
    /// <summary>
    /// Protected so subclasses can reach the COM object directly; it is assigned only in the
    /// constructor.
    /// </summary>
    protected object oposDevice;

    /// <summary>
    /// Passing a null instance makes the full constructor create the COM object itself.
    /// </summary>
    public OPOSDevice(string className, string deviceType, string deviceName) : this(className, deviceType, deviceName, null)
    {
    }

    public OPOSDevice(string className, string deviceType, string deviceName, object oposDeviceInstance)
    {
        Trace.Trc("Creating OPOS class {0}", className);
        // deviceType is not checked here; a null one only shortens the "OPOS " label used in
        // messages.
        if (className == null) throw new ArgumentException("OPOS class name not defined");
        if (deviceName == null) throw new ArgumentException("OPOS device name not defined");
        if (oposDeviceInstance != null)
        {
            Trace.Trc("OPOSDevice: opos instance idispatcher from constructor");
            // With a supplied instance its runtime type drives all reflection, and className is
            // kept only for ClassName and log text.
            oposDeviceType = oposDeviceInstance.GetType();
            oposDevice = oposDeviceInstance;
        }
        else
        {
            Trace.Trc("OPOSDevice: " + className);
            // A className that parses as a GUID is treated as a CLSID, and anything else as a
            // ProgID.
            oposDeviceType = Guid.TryParse(className, out var clsid)
                ? Type.GetTypeFromCLSID(clsid)
                : Type.GetTypeFromProgID(className);
            if (oposDeviceType == null)
                throw new ArgumentException("OPOS class " + className + " not present in this computer");
            oposDevice = Activator.CreateInstance(oposDeviceType);
        }

        ClassName = className;
        DeviceName = deviceName;
        this.deviceType = "OPOS " + deviceType;
    }

    public string ClassName { get; }
    public string DeviceName { get; }
    /// <summary>
    /// These properties do no caching: each read is a live GetProperty call on the device,
    /// converted with Convert.
    /// </summary>
    private string DeviceDescription => Convert.ToString(GetProperty("DeviceDescription"));
    public int ServiceObjectVersion => Convert.ToInt32(GetProperty("ServiceObjectVersion"));
    public string ServiceObjectDescription => Convert.ToString(GetProperty("ServiceObjectDescription"));
    public int ControlObjectVersion => Convert.ToInt32(GetProperty("ControlObjectVersion"));
    public string ControlObjectDescription => Convert.ToString(GetProperty("ControlObjectDescription"));
    public int ResultCodeExtended => Convert.ToInt32(GetProperty("ResultCodeExtended"));
    public int ResultCode => Convert.ToInt32(GetProperty("ResultCode"));

    public int CharacterSet
    {
        get => Convert.ToInt32(GetProperty("CharacterSet"));
        set => SetProperty("CharacterSet", value);
    }

    public string CharacterSetList => GetProperty("CharacterSetList").ToString();
    public string ErrorString => GetProperty("ErrorString").ToString();

    public bool DeviceEnabled
    {
        get => Convert.ToBoolean(GetProperty("DeviceEnabled"));
        set => SetProperty("DeviceEnabled", value);
    }


    /// <summary>
    /// IgnoreCase lets the method name differ in case from the device's member. Any failure is
    /// logged with a "not found" message whatever its cause, then rethrown unchanged.
    /// </summary>
    public virtual int InvokeMethod(string methodName, params object[] parameters)
    {
        try
        {
            return Convert.ToInt32(oposDeviceType.InvokeMember(methodName, BindingFlags.IgnoreCase | BindingFlags.InvokeMethod, null,
                oposDevice, parameters));
        }
        catch (Exception e)
        {
            Trace.LogException(e, string.Format("OPOS.InvokeMethod: Method {0}.{1} not found", ClassName, methodName));
            throw;
        }
    }

    /// <summary>
    /// Calls methodName first and falls back to secondName with the same parameters only when the
    /// first call throws TargetInvocationException, MissingMethodException or COMException. Those
    /// three are logged without rethrowing, while any other exception propagates. For example,
    /// ClaimDevice tries "ClaimDevice" and then "Claim".
    /// </summary>
    protected int InvokeDoubleMethod(string methodName, string secondName, params object[] parameters)
    {
        Trace.Trc($"OPOS.InvokeMethod: Method {ClassName}.{methodName} primary method start");
        try
        {
            return Convert.ToInt32(oposDeviceType.InvokeMember(methodName, BindingFlags.IgnoreCase | BindingFlags.InvokeMethod, null,
                oposDevice, parameters));
        }
        catch (TargetInvocationException e)
        {
            Trace.LogException(e,
                $"OPOS.InvokeMethod: Method {ClassName}.{methodName} not found ({e.GetType().Name})", false);
        }
        catch (MissingMethodException e)
        {
            Trace.LogException(e,
                $"OPOS.InvokeMethod: Method {ClassName}.{methodName} not found ({e.GetType().Name})", false);
        }
        catch (COMException e)
        {
            Trace.LogException(e,
                $"OPOS.InvokeMethod: Method {ClassName}.{methodName} not found ({e.GetType().Name})", false);
        }
        catch (Exception e)
        {
            Trace.LogException(e,
                $"OPOS.InvokeMethod: Method {ClassName}.{methodName} not found ({e.GetType().Name})", false);
            throw;
        }
        finally
        {
            // The finally block also runs when the primary call returns, so "done" is logged on
            // success too.
            Trace.Trc($"OPOS.InvokeMethod: Method {ClassName}.{methodName} primary method done");
        }

        // Reached only after the primary call failed with one of the three swallowed exception
        // types.
        Trace.Trc($"OPOS.InvokeMethod: Method {ClassName}.{secondName} secondary method start");
        try
        {
            return Convert.ToInt32(oposDeviceType.InvokeMember(secondName, BindingFlags.IgnoreCase | BindingFlags.InvokeMethod, null,
                oposDevice, parameters));
        }
        catch (Exception e)
        {
            Trace.LogException(e, string.Format("OPOS.InvokeMethod: Method {0}.{1} not found", ClassName, methodName), false);
            throw;
        }
        finally
        {
            Trace.Trc($"OPOS.InvokeMethod: Method {ClassName}.{secondName} secondary method done");
        }
    }

    /// <summary>
    /// Returns the raw property value and leaves conversion to the caller; any failure is logged
    /// and rethrown.
    /// </summary>
    protected object GetProperty(string propertyName)
    {
        try
        {
            return oposDeviceType.InvokeMember(propertyName, BindingFlags.GetProperty, null,
                oposDevice, null);
        }
        catch (Exception e)
        {
            Trace.LogException(e, string.Format("OPOS.GetProperty: Property {0}.{1} not found", ClassName, propertyName));
            throw;
        }
    }

    protected void SetProperty(string propertyName, object propertyValue)
    {
        try
        {
            // The value is wrapped in a one-element argument array, as a property setter expects.
            oposDeviceType.InvokeMember(propertyName, BindingFlags.SetProperty, null, oposDevice, new[] {propertyValue});
        }
        catch (Exception e)
        {
            Trace.LogException(e, string.Format("OPOS.SetProperty: Property {0}.{1} not found", ClassName, propertyName));
            throw;
        }
    }

    /// <summary>
    /// Assigns an event-typed property through the same setter binding as SetProperty, with
    /// FlattenHierarchy added.
    /// </summary>
    protected void SetEvent(string eventName, object eventValue)
    {
        try
        {
            oposDeviceType.InvokeMember(eventName, BindingFlags.FlattenHierarchy | BindingFlags.SetProperty, null, oposDevice, new[] {eventValue});
        }
        catch (Exception e)
        {
            Trace.LogException(e, string.Format("OPOS.SetEvent: Event {0}.{1} not found", ClassName, eventName));
            throw;
        }
    }

    protected string ConvertStringCharset(string str)
    {
        // CharacterSet is read from the device on each use here, so one conversion makes up to
        // three COM property reads. Values 997 to 999 skip the conversion.
        if (BinaryConversion && (CharacterSet < 997 || CharacterSet > 999))
        {
            // Encodes the text in the device's code page, then reads those bytes back as
            // windows-1252 so each byte becomes exactly one char. With CharacterSet 1252 both
            // steps use the same page, and representable text comes back unchanged.
            byte[] encodedBytes =
                Encoding.GetEncoding(CharacterSet).GetBytes(str);
            str = Encoding.GetEncoding("windows-1252").GetString(encodedBytes);
        }

        return str;
    }

    public int Open(string name)
    {
        // Returns the raw OPOS code; TryOpen is the variant that throws on failure.
        return InvokeMethod("Open", name);
    }

    public int ClaimDevice(int timeout)
    {
        // The timeout is passed unchanged to whichever of the two method names the device accepts.
        return InvokeDoubleMethod("ClaimDevice", "Claim", timeout);
    }

    /// <summary>
    /// Never throws; any failure is logged and reported as OPOS_E_NOEXIST.
    /// </summary>
    public int ReleaseDevice()
    {
        Trace.Trc($"******* OPOS method ReleaseDevice started...");
        try
        {
            // Called with no parameters, trying "ReleaseDevice" and then "Release".
            var res = InvokeDoubleMethod("ReleaseDevice", "Release");
            Trace.Trc($"******* OPOS method ReleaseDevice done !!!");
            return res;
        }
        catch (Exception ex)
        {
            Trace.LogException(ex);
            Trace.Trc($"******* OPOS method ReleaseDevice error!!!");
            // This code cannot be told apart from a real OPOS_E_NOEXIST returned by the device.
            return OPOS_E_NOEXIST;
        }
    }


    public void Close()
    {
        Trace.Trc($"******* OPOS method ReleaseDevice Close started...");
        // The return code is ignored, and exceptions from InvokeMethod reach the caller.
        InvokeMethod("Close");
        Trace.Trc($"******* OPOS method ReleaseDevice Close done !!!");
    }

    public int CheckHealth()
    {
        // Runs the health check with level 1. An OPOS_E_ILLEGAL reply is reported as OPOS_SUCCESS,
        // so callers see the two as the same.
        var res = Convert.ToInt32(InvokeMethod("CheckHealth", 1));
        if ( res == OPOS_E_ILLEGAL ) res = OPOS_SUCCESS;
        return res;
    }

    /// <summary>
    /// Opens by DeviceName and maps each known failure code to its own IOException message.
    /// </summary>
    public void TryOpen()
    {
        int result = Open(DeviceName);
        switch (result)
        {
            case OPOS_SUCCESS:
                // On success the description and version properties are read only for logging;
                // each read is another COM call that can throw.
                Trace.Log("{0} {1} opened", deviceType, DeviceDescription);
                Trace.Trc("OPOS Service object {0}, version {1} - Control object {2}, version {3}",
                    ServiceObjectDescription, ServiceObjectVersion, ControlObjectDescription,
                    ControlObjectVersion);
                break;
            case OPOS_E_ILLEGAL:
                throw new IOException($"{deviceType} error: Open {DeviceName} was illegal");
            case OPOS_E_NOEXIST:
                throw new IOException($"{deviceType} error: device {DeviceName} does not exist");
            case OPOS_E_NOSERVICE:
                throw new IOException($"{deviceType} error: device {DeviceName} has no service");
            default:
                throw new IOException($"{deviceType} error: device {DeviceName} was not opened(rc={result})");
        }
    }

    protected void TryClaim()
    {
        // Claims with a 5000 ms timeout; OPOS_E_TIMEOUT gets its own message.
        int result = ClaimDevice(5000);
        switch (result)
        {
            case OPOS_SUCCESS:
                Trace.Log("{0} {1} claimed", deviceType, DeviceDescription);
                break;
            case OPOS_E_ILLEGAL:
                throw new IOException($"{deviceType} error: Claim {DeviceName} was illegal");
            case OPOS_E_TIMEOUT:
                throw new IOException($"{deviceType} error: Claim {DeviceName} timeout");
            default:
                throw new IOException(
                    $"{deviceType} error: device {DeviceName} was not claimend(rc={result})");
        }
    }

    /// <summary>
    /// Close is called even when release fails, so a device that was never claimed is still
    /// closed.
    /// </summary>
    public void ReleaseAndClose()
    {
        ReleaseDevice();
        // Close is not guarded, so an exception from it reaches the caller after a swallowed
        // release failure.
        Close();
    }

    public int DirectIO(int command, ref int pData, ref string pString)
    {
        // Marks arguments 1 and 2 as by-reference so the COM call can write back into the args
        // array.
        ParameterModifier modifiers = new ParameterModifier(3);
        modifiers[1] = true;
        modifiers[2] = true;

        object[] args = new object[3];
        args[0] = command;
        args[1] = pData;
        args[2] = pString;
        try
        {
            object result = oposDeviceType.InvokeMember("DirectIO", BindingFlags.InvokeMethod, null, oposDevice, args, new[]{modifiers}, CultureInfo.InvariantCulture, null);

            // The updated values are copied back to the caller only after a successful call; if
            // the call throws, pData and pString keep their inputs.
            pData = (int) args[1];
            pString = (string) args[2];
            return Convert.ToInt32(result);
        }
        catch (Exception e)
        {
            Trace.LogException(e, string.Format("OPOS.InvokeMethod: Method {0}.{1} not found", ClassName, "DirectIO"));
            throw;
        }
    }
}
