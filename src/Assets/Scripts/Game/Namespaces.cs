// Namespaces that some scripts import without using any of their types.
namespace hgcore
{
}

namespace UISystem
{
}

namespace CoreFramework
{
}
