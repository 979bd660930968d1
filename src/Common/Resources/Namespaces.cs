// Imported by the screens, which call none of their types.
namespace Common.Resources.Services { }
namespace Common.Resources.Sync { }
