// Namespaces that using directives of the first commit name and that hold nothing else yet.
namespace MordheimLedgerApp.Core.Services.Abstraction { public static class ServicesAbstractionNamespace; }
namespace MordheimLedgerApp.Core.ViewModels { public static class CoreViewModelsNamespace; }
namespace MordheimLedgerApp.Core.Features.Library.Mutations.Services { public static class MutationServicesNamespace; }
namespace MordheimLedgerApp.Core.Features.Library.WarriorArchetypes.CreateEdit { public static class WarriorArchetypeCreateEditNamespace; }
