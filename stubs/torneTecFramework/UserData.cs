// Stand-in for torneTec's user data and serialization interfaces (torneTec.Common.UserData, torneTec.Common.Serialization,
// torneTec.Common.OperationResult): only the members the add-in and the MotionDesk stand-in call.
namespace torneTec.Common
{
    public enum OperationResult
    {
        dsERR_OK = 0,
        dsERR_FAIL = 1
    }
}

namespace torneTec.Common.Serialization
{
    public interface IDSSerialize
    {
        int OpenSection(ref string section);
        int ReadData(ref string tag, out object value);
        void WriteData(string tag, object value);
        void CloseSection();
    }
}

namespace torneTec.Common.UserData
{
    using torneTec.Common.Serialization;

    public enum UserSettingsLevel
    {
        UserLevel
    }

    public interface IDSUserDataManager
    {
        void RegisterUserData(int id, string classId);
    }

    /// <summary>
    /// User data that the manager keeps; Serialize and Deserialize are the part the add-in calls IDSSerializationInternal.
    /// </summary>
    public interface IDSUserDataInternal
    {
        UserSettingsLevel Level { get; set; }
        IDSUserDataInternal Parent { get; set; }
        void Serialize(IDSSerialize stream);
        void Deserialize(IDSSerialize stream);
    }
}
