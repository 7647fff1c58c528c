// Stand-in for the anti-cheat value types (CodeStage.AntiCheat.ObscuredTypes): each holds its
// value plainly.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int value;

        ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);

        public static implicit operator int(ObscuredInt obscured) => obscured.value;

        public override string ToString() => value.ToString();
    }

    public struct ObscuredFloat
    {
        readonly float value;

        ObscuredFloat(float value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);

        public static implicit operator float(ObscuredFloat obscured) => obscured.value;

        public override string ToString() => value.ToString();
    }
}
