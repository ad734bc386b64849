using Alrizo.Studio.Configurator;
using AlrizoClientInstaller.Common;
using AlrizoClientInstaller.Library;
using AlrizoClientInstaller.UserInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlrizoClientInstaller.Common
{
    public static class ClientPackageListHelper
    {
        public static bool CheckSameVersion(this List<ClientPackageInfo> own, PackageInfo pkg)
        {
            // An empty list counts as matching any version.
            if (own.Count == 0)
                return true;

            return own[0].CurManifest.Version == pkg.CurManifest.Version;
        }

        /// <summary>
        /// 이름이 같은 패키지 조회
        /// </summary>
        /// <param name="own"></param>
        /// <param name="pkg"></param>
        /// <returns></returns>
        public static ClientPackageInfo GetSamePackageName(this List<ClientPackageInfo> own, PackageInfo pkg)
        {
            if (own.Count == 0)
                return null;

            var result = own.Where(x => x.PackageName == pkg.PackageName);
            if (result.Count() > 0)
            {  
                //Cosmos 패키지는 버전정보가 같지 않을수 있음.
                //그 외는 이름이 같으면 같은 버전으로 파악.
                if (pkg.InstallMode == InstallMode.Domain)
                {
                    return result.SingleOrDefault(x => x.Version == pkg.Version);
                }
                else
                {
                    return result.First();
                }
            }
                
            return null;
        }

        /// <summary>
        /// 이름이 같은 패키지 조회
        /// </summary>
        /// <param name="own"></param>
        /// <param name="pkg"></param>
        /// <returns></returns>
        public static ClientPackageInfo GetSamePackage(this List<ClientPackageInfo> own, PackageInfo pkg)
        {
            if (own.Count == 0)
                return null;

            var result = own.Where(x => x.PackageName == pkg.PackageName &&
                                       x.CurManifest.Version == pkg.CurManifest.Version);
            if (result.Count() > 0)
                return result.First();

            return null;
        }

        /// <summary>
        /// Studio해당 패키지가지, 없으면 null 리턴
        /// </summary>
        /// <param name="own"></param>
        /// <returns></returns>
        public static ClientPackageInfo GetBasePackage(this List<ClientPackageInfo> own)
        {
            if (own.Count > 0)
            {
                // Substring match on "Studio", so any package whose name contains it counts; the
                // first one found is returned.
                var result = own.Where(x => x.PackageName.Contains(ProductPriority.Studio.ToString()));
                if (result.Count() > 0)                
                    return result.First();
            }

            return null;
        }

        /// <summary>
        /// 설치된 기준 버전 매니페스트정보 없으면 null 리턴
        /// MMC의 버전만 확인해서 리턴함, 다른 버전은 체크하지 않음
        /// </summary>
        /// <param name="own"></param>
        /// <returns></returns>
        public static ClientPackageInfo GetCheckBasePackage(this List<ClientPackageInfo> own)
        {
            if (own.Count > 0)
            {                
                // Exact match on "MMC"; only MMC's version is used as the base check.
                var result = own.Where(x => x.PackageName == ProductPriority.MMC.ToString());                    
                if (result.Count() > 0)
                    return result.First();
            }
            return null;
        }                
    }
}
