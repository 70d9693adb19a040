// Stand-in for the cloud SDK's EC2 model classes (Amazon.EC2.Model), which no registry serves
// in the version that the project calls: only the members that it calls.
namespace Amazon.EC2.Model
{
    /// <summary>
    /// An availability zone.
    /// </summary>
    public class AvailabilityZone
    {
        /// <summary>
        /// The zone's name.
        /// </summary>
        public string ZoneName { get; set; }

        /// <summary>
        /// Sets the zone's name and returns this zone.
        /// </summary>
        public AvailabilityZone WithZoneName(string name)
        {
            this.ZoneName = name;
            return this;
        }
    }
}
