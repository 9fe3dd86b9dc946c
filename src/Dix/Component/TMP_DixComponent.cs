namespace TordeRio.Dix.Component
{
    public class DixComponentDescription { protected System.Guid componentId; protected string componentName; protected string componentRoot; }
    public class TmpDirs { public string ResourceFiles = ""; }
    public class DixComponent { public DixComponent(DixComponentDescription d) {} public TmpDirs Directories = new TmpDirs(); public string ComponentName = ""; }
}
