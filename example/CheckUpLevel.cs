using UnityEngine;
using static Host;

/// <summary>
/// The check-up level laid out as its scene would be, with blank objects: the patients, then the
/// tools in the order they come in (thermometer, stethoscope, BP machine, cotton spray, injection,
/// mask, oxygen mask), each wired to bring in the next one.
/// </summary>
public class CheckUpLevel
{
    public GameObject Patients, Masks, Stars, Next;
    public GameObject MouthPointer, StethoPoint, ArmPointer, CottonPointer, InjectionPointer, FacePointer;
    public GameObject Monitor, BpMonitor, Pump, Effect, CottonBar, Steam, OxygenScreen, Balloons;
    public CheckUpScript CheckUp;
    public DragThermometer Thermometer;
    public StethoScript Stethoscope;
    public DragBpMachine BpCuff;
    public DragSpray Cotton;
    public DragInjection Injection;
    public DragMask Mask;
    public OxiScript OxygenMask;

    public CheckUpLevel()
    {
        Patients = Make("Patients");
        for (int i = 0; i < 3; i++) Make("Patient" + i, Patients, active: false);
        Masks = Make("Masks");
        for (int i = 0; i < 3; i++) Box("Mask" + i, Masks, 3f + i, 3f);
        Stars = Make("Stars", active: false);
        Next = Box("Next", null, 8f, -4f);
        CheckUp = Make("CheckUp").AddComponent<CheckUpScript>();
        CheckUp.Chracters = Patients;
        CheckUp.Masks = Masks;
        CheckUp.HappyFace = Make("HappyFace");
        CheckUp.Loading = Make("Loading", active: false);

        Thermometer = Tool<DragThermometer>("Thermometer", 0f, -3.83f);
        Make("Reading", Thermometer.gameObject, 0f, -3.83f, false).AddComponent<tk2dTextMesh>();
        Make("Mercury", Thermometer.gameObject, 0f, -3.83f, false);
        Make("Held", Thermometer.gameObject, 0f, -3.83f, false);
        Thermometer.Pointer = MouthPointer = Box("MouthPointer", null, -1f, 1.4f, false);
        Thermometer.StarParticle = Stars;
        Thermometer.HappyFace = CheckUp.HappyFace;
        Thermometer.SadFace = Make("SadFace");

        Stethoscope = Tool<StethoScript>("Stethoscope", 8f, -3.96f);
        Box("Chestpiece", Stethoscope.gameObject, 8f, -3.96f, false);
        Stethoscope.StethoPoint = StethoPoint = Box("StethoPoint", null, 0.3f, -0.6f, false);
        Stethoscope.StethoMachine = Monitor = Make("Monitor", null, 8f, 2f);
        Make("Heart", Monitor, 8f, 2f).AddComponent<AudioSource>().enabled = false;
        Stethoscope.StarParticle = Stars;
        Thermometer.StethoScop = Stethoscope.gameObject;

        BpCuff = Tool<DragBpMachine>("BpCuff", 8f, -4f);
        BpCuff.Pointer = ArmPointer = Box("ArmPointer", null, 1.5f, -1f, false);
        BpCuff.PumpPoint = Pump = Box("Pump", null, 3f, -2f, false);
        BpCuff.Machine = BpMonitor = Make("BpMonitor", null, 2.5f, -10f);
        BpMonitor.AddComponent<AudioSource>();
        Make("Reading", BpMonitor, 2.5f, -10f, false).AddComponent<tk2dTextMesh>();
        BpCuff.BpMachine = Make("CuffOnArm", null, 1.5f, -1f, false);
        BpCuff.StarParticle = Stars;
        Stethoscope.BPMachine = BpCuff.gameObject;

        Cotton = Tool<DragSpray>("Cotton", 8f, -3.94f);
        Cotton.SprayAfterPick = Box("CottonHeld", Cotton.gameObject, 8f, -3.94f, false);
        Cotton.SprayAfterPick.AddComponent<AudioSource>();
        Cotton.SprayEffect = Effect = Sprite("Effect", null, -1.5f, -1f, 0f, false);
        Cotton.SprayBar = CottonBar = Bar("CottonBar");
        Cotton.Pointer = CottonPointer = Box("CottonPointer", null, -1.5f, -1f, false);
        Cotton.StarParticle = Stars;
        BpCuff.Cotton = Cotton.gameObject;

        Injection = Tool<DragInjection>("Injection", 8f, -4.14f);
        Injection.InjectionCollider = Box("Needle", Injection.gameObject, 7.4f, -3.74f);
        Injection.Pullar = Make("Plunger", Injection.gameObject, 8f, -4.14f);
        Injection.Filler = Make("Filler", Injection.gameObject, 8f, -4.14f);
        Injection.Pointer = InjectionPointer = Box("InjectionPointer", null, 0f, 0f, false);
        Injection.DetEffect = Effect;
        Injection.HappyFace = CheckUp.HappyFace;
        Injection.SadFace = Thermometer.SadFace;
        Injection.StarParticle = Stars;
        Cotton.Injection = BpCuff.Injection = Injection.gameObject;

        Mask = Tool<DragMask>("Mask", 8f, -4.58f, false);
        Mask.MaskCollider = Box("MaskCollider", Mask.gameObject, 8f, -3.98f);
        Mask.Pointer = FacePointer = Box("FacePointer", null, 0f, 0.4f, false);
        Mask.Steam = Steam = Make("Steam", null, 0f, 0.4f, false);
        Mask.StarParticle = Stars;
        Injection.Mask = Mask.gameObject;

        OxygenMask = Tool<OxiScript>("OxygenMask", -8f, 1f);
        OxygenMask.OxiScreen = OxygenScreen = Make("OxygenScreen", null, -3f, 3f);
        for (int i = 0; i < 3; i++) Make("Screen" + i, OxygenScreen, -3f, 3f, false);
        OxygenMask.OxiMask = Mask.gameObject;
        OxygenMask.Baloons = Balloons = Make("Balloons", active: false);
        OxygenMask.NextButton = Next;
        OxygenMask.Steam = Steam;
        OxygenMask.StarParticles = Stars;
        Mask.OxyMachine = OxygenMask.gameObject;
    }
}
