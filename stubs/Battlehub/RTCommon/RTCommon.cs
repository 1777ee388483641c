// Stands in for the runtime-editor library's service locator and window types.
using System;
using System.Collections.Generic;

namespace Battlehub.RTCommon
{
    public static class IOC
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static void Register<T>(T instance) => services[typeof(T)] = instance;
        public static T Resolve<T>() => services.TryGetValue(typeof(T), out object service) ? (T)service : default(T);
    }

    public enum RuntimeWindowType
    {
        IXTELIX_3DLPWindow,
        IXTELIX_3DLPSideWindow,
        IXTELIX_JobsiteDesignerWindow,
        IXTELIX_LiftVisionWindow,
        IXTELIX_LiftVisionSideWindow,
        IXTELIX_PRODUCT_LAUNCHER,
        IXTELIX_NEWS,
        IXTELIX_WEB_TOOLS,
    }
}
