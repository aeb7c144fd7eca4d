/*
 * Carries comment text that annotation validation requires to be present and at most 512
 * characters long.
 */
using System.ComponentModel.DataAnnotations;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.Transactions.Comment
{
    public class CommentRequest : RequestBase
    {
        [Required]
        [MaxLength(512, ErrorMessage =  "Operation not possible: Comment exceeds 512 limit")]
        public string Comment { get; set; }
    }
}
