namespace QUAVORIX.Update.Components
{
    public delegate void NotifyPackageInformationEvent(PackageInformation package);
}
