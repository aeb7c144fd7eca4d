/*
 * Lists every loaded Abc in display-ready form by passing each stored ID through the repository's
 * GetAbcByID. The sequence is lazy, so the work and the in-place changes happen while it is
 * enumerated, and the repository's Abc must be set by then. A conversion can make an entry a
 * different Abc from the stored one it came from.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services;

namespace QUAVORIX.FrontEnd.BusinessLogic.Services
{
    public class AbcService : IAbcService
    {
        private readonly IAbcRepository _repository;

        public AbcService(IAbcRepository repository)
        {
            _repository = repository;
        }

        public IEnumerable<DbAbc> GetAbcs()
        {
            foreach (var abc in _repository.Abc)
            {
                yield return _repository.GetAbcByID(abc.ID);
            }
        }
    }
}
