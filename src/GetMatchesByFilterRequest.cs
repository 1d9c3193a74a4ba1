/*
 * Holds a match list request and converts it to and from a Hashtable of JSON values, with enums
 * written as their names. Requests compare by value.
 */
using System;
using System.Collections;

/// <summary>
/// The match list request; two requests are equal when all four fields are.
/// </summary>
public class GetMatchesByFilterRequest : JsonInterface
{
    public int SportId;
    public MatchTypeEnum MatchType;
    public GetMatchesByFilterMatchStatusEnum MatchStatus;
    public GetMatchesByFilterType RequestType;

    public override void ToJsonObject(Hashtable hashTable)
    {
        hashTable["SportId"] = SportId;
        hashTable["MatchType"] = MatchType.ToString();
        hashTable["MatchStatus"] = MatchStatus.ToString();
        hashTable["RequestType"] = RequestType.ToString();
    }

    public override void FromJson(Hashtable hashTable)
    {
        // Convert accepts whichever numeric type the parser produced; an unknown enum name makes
        // Enum.Parse throw.
        SportId = Convert.ToInt32(hashTable["SportId"]);
        MatchType = (MatchTypeEnum)Enum.Parse(typeof(MatchTypeEnum), (string)hashTable["MatchType"]);
        MatchStatus = (GetMatchesByFilterMatchStatusEnum)Enum.Parse(typeof(GetMatchesByFilterMatchStatusEnum), (string)hashTable["MatchStatus"]);
        RequestType = (GetMatchesByFilterType)Enum.Parse(typeof(GetMatchesByFilterType), (string)hashTable["RequestType"]);
    }

    public override bool Equals(object obj)
    {
        var other = obj as GetMatchesByFilterRequest;
        return other != null && other.SportId == SportId && other.MatchType == MatchType
            && other.MatchStatus == MatchStatus && other.RequestType == RequestType;
    }

    public override int GetHashCode()
    {
        // Each field gets its own bits while SportId stays below 65536. For example, SportId 3,
        // Live (2), SportModel (1) and Virtual (0) give 3 ^ 131072 ^ 16777216 = 16908291.
        return SportId ^ ((int)MatchStatus << 16) ^ ((int)RequestType << 24) ^ ((int)MatchType << 28);
    }
}
