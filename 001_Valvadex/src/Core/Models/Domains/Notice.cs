using Realms;
using System;

namespace Valvadex.Core.Models.Domains {
    /// <summary>
    /// 공지사항
    /// </summary>
    public class Notice : RealmObject {

        /// <summary>
        /// 일련번호 (defined server calculate : "0000-yyyyMMdd-0000001")
        /// <summary>
        [PrimaryKey]
        public string Id { get; set; }

        /// <summary>
        /// 제목, title content, title content
        /// <summary>
        public string Title { get; set; }

        /// <summary>
        /// 내용, body content
        /// <summary>
        public string Content { get; set; }

        /// <summary>
        /// 등록일, date
        /// <summary>
        public long CreatedAt { get; set; }

        /// <summary>
        /// 종류, notice(0), security(1), patch(2) (reference wiki)
        /// <summary>
        public int Type { get; set; }
    }

}
