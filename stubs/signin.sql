-- STAND-IN for the program's sign-in, which is not part of this project: it logs on one demo user,
-- writing the live block DEMO that UID02205B.aspx?ZZLiveBlock=DEMO reads, and gives that user
-- the five rights on the panel and empty security codes (all rows in reach).
DELETE FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = 'DEMO';
INSERT INTO ZZLIVEBLOCK VALUES ('DEMO', 'DEMO', 'EN');
DELETE FROM ZZDOCSRIGHT WHERE LOGON_ID = 'DEMO';
INSERT INTO ZZDOCSRIGHT VALUES ('UID02205B', 'DEMO', 'ACCESS'), ('UID02205B', 'DEMO', 'ADDNEW'),
    ('UID02205B', 'DEMO', 'UPDATE'), ('UID02205B', 'DEMO', 'DELETE'), ('UID02205B', 'DEMO', 'SECURITY_CODE');
DELETE FROM ZZDATAAUTH WHERE LOGON_ID = 'DEMO';
INSERT INTO ZZDATAAUTH (LOGON_ID, TABLE_NAME, SECURITY_RIGHT) VALUES ('DEMO', 'ARVDTLM', 50);
