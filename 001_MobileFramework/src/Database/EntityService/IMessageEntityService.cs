/*
 * Message entity service: it merges fetched messages, adds or updates entries from a MessageDTO,
 * deletes expired entries, and marks an entity deleted.
 */
using MobileFramework.Database.Controller;
using MobileFramework.Database.Entity.v2;
using static MobileFramework.Engine.PushMessage.DTO.GetMessagesDTO;
using MobileFramework.Utility;

namespace MobileFramework.Database.EntityService;

public interface IMessageEntityService : IEntityService<MessageEntity, AppDbContext>
{
    /// <summary>
    /// all defaults to false, and MergeReadMessages returns a bool.
    /// </summary>
    bool MergeReadMessages(GetMessagesOutputDTO newmessages, bool all = false);
    bool MessageAdd(MessageDTO message);
    void MessageUpdate(MessageEntity record, MessageDTO message);

    void DeleteExpired(DateTimeUTC expiration = null);
    bool MarkDelete(MessageEntity entity);
}
